/*
 * Code-behind for a template-picking dialog that takes the supplied view model as its data context
 * and confirms when a template is double-clicked with the left button.
 */
using System.Windows;
using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels;

namespace Eldeza.ProjectExplorer.Views
{
    public sealed partial class ApplyDwgViewTemplateWindow : Window
    {
        public ApplyDwgViewTemplateWindow(IApplyDwgViewTemplateViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();

            DataContext = viewModel;
        }

        private void Template_OnMouseLeftDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Non-left double-clicks return early; setting DialogResult to true ends a ShowDialog
            // call with a positive result.
            if (e.ChangedButton != MouseButton.Left)
                return;

            DialogResult = true;
        }
    }
}
