using System.Windows;
using Prisarix.Common.Guard;

namespace Eldeza.GraphicSymbol.Gui
{
    public sealed partial class RetrySkipCopyFileDialog
    {
        /// <summary>
        /// Инициализирует экземпляр <see cref="RetrySkipCopyFileDialog"/> для заданной <see cref="RetrySkipCopyFileDialogViewModel"/>.
        /// </summary>
        /// <param name="viewModel"></param>
        public RetrySkipCopyFileDialog(RetrySkipCopyFileDialogViewModel viewModel)
        {
            // The view model is required and is assigned before InitializeComponent, so bindings
            // resolve against it as soon as they are created.
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
