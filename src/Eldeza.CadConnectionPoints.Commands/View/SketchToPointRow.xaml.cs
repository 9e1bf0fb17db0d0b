/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Eldeza.CadConnectionPoints.Commands.View;

public sealed partial class SketchToPointRow : UserControl
{
    public SketchToPointRow()
    {
        InitializeComponent();
    }
}
