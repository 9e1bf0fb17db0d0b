using Eldeza.ProjectExplorer.ViewModels;
using Guard;
using System.Windows;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно новой ведущей спецификации.
    /// </summary>
    public sealed partial class NewLeaderTemplateWindow
    {
        /// <summary>
        ///     Создает окно NewLeaderTemplateWindow.
        /// </summary>
        /// <param name="newLeaderTemplateViewModel">
        ///     Не <c>null</c> ViewModel для текущего окна.
        /// </param>
        public NewLeaderTemplateWindow(IConcurrentNewLeaderTemplateViewModel newLeaderTemplateViewModel)
        {
            ThrowIf.Argument.IsNull(newLeaderTemplateViewModel, nameof(newLeaderTemplateViewModel));

            DataContext = newLeaderTemplateViewModel;
            InitializeComponent();
        }
    }
}
