// Stands in for PrimitiveTypeCollectionEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a collection of strings as the lines of a text box: the multiline converter turns the value into its
    /// strings and typed lines back into a value; the single line converter gives the tooltip. Read-only when
    /// <see cref="IsReadOnly"/>.
    /// </summary>
    public class PrimitiveTypeCollectionEditor : TypeEditor<TextBox>
    {
        public bool IsReadOnly { get; set; }

        public IValueConverter? MultilineConverter { get; set; }

        public IValueConverter? SingleLineConverter { get; set; }

        protected override void SetValueDependencyProperty() => SetValueProperty(TextBox.TextProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            Editor.AcceptsReturn = true;
            Editor.IsReadOnly = IsReadOnly;
        }

        protected override IValueConverter? CreateValueConverter() =>
            MultilineConverter is null ? null : new LinesConverter(MultilineConverter);

        protected override IValueConverter? CreateTooltipConverter() => SingleLineConverter;

        /// <summary>
        /// The value's strings as the text's lines, and the text's lines back through the multiline converter.
        /// </summary>
        private sealed class LinesConverter(IValueConverter multilineConverter) : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                multilineConverter.Convert(value, typeof(IEnumerable<string>), parameter, culture) is IEnumerable<string> lines
                    ? string.Join(Environment.NewLine, lines)
                    : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                multilineConverter.ConvertBack(
                    (value as string)?.Split(["\r\n", "\n"], StringSplitOptions.None), targetType, parameter, culture);
        }
    }
}
