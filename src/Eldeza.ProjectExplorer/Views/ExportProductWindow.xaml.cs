using Eldeza.ProjectExplorer.ViewModels;
using Guard;
using System.Windows;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно экспорта продукции.
    /// </summary>
    public sealed partial class ExportProductWindow
    {
        /// <summary>
        ///     Создает окно ExportProductWindow.
        /// </summary>
        /// <param name="viewModel">
        ///     Не <c>null</c> ViewModel для текущего окна.
        /// </param>
        public ExportProductWindow(IExportProductViewModel viewModel)
        {
            ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
