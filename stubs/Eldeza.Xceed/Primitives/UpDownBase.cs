// Stands in for UpDownBase<T> of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Eldeza.Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>
    /// An input of a value of type T, typed as text: text that parses sets the value, and a new
    /// value is shown as text.
    /// </summary>
    public abstract class UpDownBase<T> : InputBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(T), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((UpDownBase<T>)d).OnValueChanged((T?)e.NewValue)));

        private static readonly TypeConverter Converter = TypeDescriptor.GetConverter(typeof(T));

        public T? Value
        {
            get => (T?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnTextChanged(string? text)
        {
            try
            {
                var value = string.IsNullOrWhiteSpace(text) ? default : (T?)Converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
                if (!Equals(value, Value))
                {
                    Value = value;
                }
            }
            catch (Exception exception) when (exception is FormatException or NotSupportedException || exception.InnerException is FormatException)
            {
                // Text that does not parse leaves the value as it was.
                return;
            }
        }

        /// <summary>
        /// The text a value is shown as.
        /// </summary>
        protected virtual string? ToText(T value) => Converter.ConvertToString(null, CultureInfo.CurrentCulture, value);

        /// <summary>
        /// Raised when the value changes.
        /// </summary>
        public event EventHandler? ValueChanged;

        private void OnValueChanged(T? value)
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
            var text = value is null ? string.Empty : ToText(value);
            if (text != Text)
            {
                Text = text;
            }
        }
    }
}
