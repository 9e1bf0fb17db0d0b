// Stands in for ColorPicker of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Eldeza.Xceed.Wpf.Toolkit.ColorPicker.Implementation
{
    /// <summary>
    /// Holds the selected colour, or none.
    /// </summary>
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }
    }
}
