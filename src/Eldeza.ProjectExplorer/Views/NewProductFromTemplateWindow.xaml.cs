using Eldeza.ProjectExplorer.ViewModels;
using Guard;
using System.Windows;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно выбора продукции для создания новой продукции из шаблона.
    /// </summary>
    public sealed partial class NewProductFromTemplateWindow
    {
        /// <summary>
        ///     Создает окно NewProductFromTemplateWindow.
        /// </summary>
        /// <param name="selectTemplateProductViewModel">
        ///     Не <c>null</c> ViewModel для текущего окна.
        /// </param>
        public NewProductFromTemplateWindow(SelectTemplateProductViewModel selectTemplateProductViewModel)
        {
            ThrowIf.Argument.IsNull(selectTemplateProductViewModel, nameof(selectTemplateProductViewModel));

            DataContext = selectTemplateProductViewModel;
            InitializeComponent();
        }
    }
}
