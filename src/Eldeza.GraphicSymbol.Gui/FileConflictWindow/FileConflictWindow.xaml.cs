/*
 * Code-behind of the conflict dialog: it rejects a null view model, loads the XAML, then binds the
 * view model as data context.
 */
using System.Windows;

namespace Eldeza.GraphicSymbol.Gui.FileConflictWindow
{
    public sealed partial class FileConflictWindow : Window
    {
        public FileConflictWindow(FileConflictWindowViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
