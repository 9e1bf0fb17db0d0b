/*
 * Code-behind for a user control that only loads its XAML layout and sets no data context.
 */
using System.Windows.Controls;

namespace Eldeza.GraphicSymbol.Gui.FileConflictWindow
{
    public sealed partial class GraphicSymbolViewControl : UserControl
    {
        public GraphicSymbolViewControl()
        {
            InitializeComponent();
        }
    }
}
