/*
 * Modal WPF window for entering a new construction, bound to the given view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
    public sealed partial class AddNewConstructionWindow : Window
    {
        public AddNewConstructionWindow(IConcurrentCreateConstructionViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            // Set before InitializeComponent so that the XAML bindings resolve against the view
            // model from the start.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
