// Stands in for WatermarkTextBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.WatermarkTextBox.Implementation
{
    /// <summary>
    /// A text box holding the hint text the plug-in binds to it.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        /// <summary>
        /// The hint text's property.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(object), typeof(WatermarkTextBox));

        /// <summary>
        /// The hint text shown while the box is empty.
        /// </summary>
        public object Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
    }
}
