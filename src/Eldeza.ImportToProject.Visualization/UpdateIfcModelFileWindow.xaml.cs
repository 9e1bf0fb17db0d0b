/*
 * Dialog window for choosing a new IFC model file, bound to its view model; double-clicking the
 * path box selects the whole path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization
{
    public sealed partial class UpdateIfcModelFileWindow : Window
    {
        public UpdateIfcModelFileWindow(UpdateIfcModelFileViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            DataContext = viewModel;

            InitializeComponent();
        }

        private void FilePathTextBox_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextBox tb)
            {
                tb.SelectAll();
                // Marking the event handled stops later handlers on its route from acting on the
                // same double-click.
                e.Handled = true;
            }
        }
    }
}
