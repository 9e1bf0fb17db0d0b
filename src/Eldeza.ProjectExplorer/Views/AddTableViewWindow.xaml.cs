/*
 * Code-behind for a modal dialog that takes its view model as its data context and closes with a
 * positive result when an item is double-clicked with the left button.
 */
using System.Windows;
using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels;

namespace Eldeza.ProjectExplorer.Views
{
    public sealed partial class AddTableViewWindow : Window
    {
        public AddTableViewWindow(IAddTableViewViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();

            DataContext = viewModel;
        }

        private void TableViewProfile_OnMouseLeftDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Other buttons are ignored, so only a left double-click confirms; setting
            // DialogResult closes the window when it was opened with ShowDialog.
            if (e.ChangedButton != MouseButton.Left)
                return;

            DialogResult = true;
        }
    }
}
