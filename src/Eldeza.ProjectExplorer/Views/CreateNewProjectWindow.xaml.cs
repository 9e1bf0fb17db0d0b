using Eldeza.ProjectExplorer.ViewModels;
using Guard;
using System.Windows;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно создания нового проекта.
    /// </summary>
    public sealed partial class CreateNewProjectWindow
    {
        /// <summary>
        ///     Создает окно CreateNewProjectWindow.
        /// </summary>
        /// <param name="viewModel">
        ///     Не <c>null</c> ViewModel для текущего окна.
        /// </param>
        public CreateNewProjectWindow(ICreateNewProjectViewModel viewModel)
        {
            ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            DataContext = viewModel;
            InitializeComponent();

        }
    }
}
