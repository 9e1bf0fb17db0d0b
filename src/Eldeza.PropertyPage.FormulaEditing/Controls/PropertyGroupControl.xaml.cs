/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Eldeza.PropertyPage.FormulaEditing.Controls;

public sealed partial class PropertyGroupControl : UserControl
{
    public PropertyGroupControl()
    {
        // Loads the XAML markup, which builds the control's content.
        InitializeComponent();
    }
}
