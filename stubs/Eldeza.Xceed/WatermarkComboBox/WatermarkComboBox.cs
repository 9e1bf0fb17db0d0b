// Stands in for WatermarkComboBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.WatermarkComboBox.Implementation
{
    /// <summary>
    /// A combo box with a watermark shown while its text is empty and a length limit on the text typed in it.
    /// </summary>
    public class WatermarkComboBox : ComboBox
    {
        /// <summary>
        /// The watermark.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            nameof(Watermark), typeof(object), typeof(WatermarkComboBox));

        /// <summary>
        /// The longest text the editable box takes; 0 is no limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(
            nameof(MaxLength), typeof(int), typeof(WatermarkComboBox), new PropertyMetadata(0, (d, _) => ((WatermarkComboBox)d).ApplyMaxLength()));

        /// <inheritdoc cref="WatermarkProperty"/>
        public object? Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        /// <inheritdoc cref="MaxLengthProperty"/>
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ApplyMaxLength();
        }

        private void ApplyMaxLength()
        {
            if (GetTemplateChild("PART_EditableTextBox") is TextBox textBox)
            {
                textBox.MaxLength = MaxLength;
            }
        }
    }
}
