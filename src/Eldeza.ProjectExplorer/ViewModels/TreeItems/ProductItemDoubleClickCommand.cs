using System.Windows.Input;

using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    /// <summary>
    /// Represents a command associated with double clicking on <see cref="ProductItem"/> instance.
    /// </summary>
    public sealed class ProductItemDoubleClickCommand : ICommand {
        /// <summary>
        /// Holds the handler that receives the clicked product item.
        /// </summary>
        private readonly IProductItemClickHandler _productItemClickHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductItemDoubleClickCommand"/> class.
        /// </summary>
        /// <param name="productItemClickHandler">A handler encapsulating logic which should be performed after executing of this command.</param>
        public ProductItemDoubleClickCommand(IProductItemClickHandler productItemClickHandler) {
            Guard.ThrowIf.Argument.IsNull(productItemClickHandler, nameof(productItemClickHandler));
            _productItemClickHandler = productItemClickHandler;
        }

        /// <inheritdoc cref="ICommand.CanExecute"/>
        public bool CanExecute(object? parameter) => true;

        /// <inheritdoc cref="ICommand.Execute"/>
        public void Execute(object? parameter) {
            // A null parameter is ignored; any other parameter must be a ProductItem or the cast
            // throws.
            if (parameter is null) return;
            // The task is discarded, so the command returns at once and exceptions from the
            // handler are not observed here.
            _ = _productItemClickHandler.ExecuteAsync((ProductItem)parameter);
        }

        /// <inheritdoc cref="ICommand.CanExecuteChanged"/>
        public event EventHandler? CanExecuteChanged {
            // CanExecute is always true, so there is never a change to report and subscriptions
            // are dropped.
            add { }
            remove { }
        }

    }
}
