// Stands in for WatermarkComboBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.WatermarkComboBox.Implementation
{
    /// <summary>
    /// A combo box; the plug-in's XAML gives it no member of its own.
    /// </summary>
    public class WatermarkComboBox : ComboBox
    {
    }
}
