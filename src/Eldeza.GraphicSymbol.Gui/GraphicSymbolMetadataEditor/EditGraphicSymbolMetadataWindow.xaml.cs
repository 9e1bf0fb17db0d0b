/*
 * Code-behind of the metadata editor window: the constructor throws on a null view model, loads
 * the XAML, and only then assigns the view model as data context.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid;
using System.Windows;

using Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor;

namespace Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor
{
    public sealed partial class EditGraphicSymbolMetadataWindow : Window
    {
        public EditGraphicSymbolMetadataWindow(EditGraphicSymbolMetadataViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            InitializeComponent();
            DataContext= viewModel;
        }
    }
}
