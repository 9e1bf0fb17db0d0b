// Stands in for MaskedTextBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.MaskedTextBox.Implementation
{
    /// <summary>
    /// A text box whose text must fit its mask (<see cref="MaskedTextProvider"/> mask characters); text
    /// that fits is converted to <see cref="ValueDataType"/> and set as the value.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(object), typeof(MaskedTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((MaskedTextBox)d).OnValueChanged(e.NewValue)));

        public string Mask { get; set; } = string.Empty;

        public Type ValueDataType { get; set; } = typeof(string);

        public object? Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var provider = new MaskedTextProvider(Mask, CultureInfo.CurrentCulture);
            if (!provider.Set(Text) || !provider.MaskCompleted)
            {
                return;
            }

            var type = Nullable.GetUnderlyingType(ValueDataType) ?? ValueDataType;
            var value = TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, provider.ToString());
            if (!Equals(value, Value))
            {
                Value = value;
            }
        }

        private void OnValueChanged(object? value)
        {
            var text = value is null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            if (text != Text)
            {
                Text = text;
            }
        }
    }
}
