using System.Windows;
using Eldeza.ProjectExplorer.ViewModels;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    /// Asks for the type of the specification view to add; OK accepts the chosen type.
    /// </summary>
    public sealed partial class AddSpecificationWindow : Window
    {
        public AddSpecificationWindow(IConcurrentAddSpecificationViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();

            DataContext = viewModel;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
