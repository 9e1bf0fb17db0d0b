// Stands in for TextBlockEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows.Controls;
using System.Windows.Data;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Shows the value as text, through the given converter if any.
    /// </summary>
    public class TextBlockEditor : TypeEditor<TextBlock>
    {
        private readonly IValueConverter? _converter;

        public TextBlockEditor(IValueConverter? converter = null)
        {
            _converter = converter;
        }

        protected override void SetValueDependencyProperty() => SetValueProperty(TextBlock.TextProperty);

        protected override IValueConverter? CreateValueConverter() => _converter;

        private readonly IValueConverter? _tooltipConverter;

        /// <summary>Shows the value through the converter, and its tooltip through the tooltip converter.</summary>
        public TextBlockEditor(IValueConverter? converter, IValueConverter? tooltipConverter) : this(converter) => _tooltipConverter = tooltipConverter;

        /// <summary>The tooltip converter given, if any.</summary>
        protected override IValueConverter? CreateTooltipConverter() => _tooltipConverter;

        private readonly object? _convertedValue;

        /// <summary>Shows the value through the converter; the given converted value is the text shown until the value is bound.</summary>
        public TextBlockEditor(IValueConverter? converter, object? convertedValue) : this(converter) => _convertedValue = convertedValue;

        /// <summary>The text shown before the value binding takes over.</summary>
        protected override void SetControlProperties(PropertyItem propertyItem) => Editor!.Text = _convertedValue?.ToString();
    }
}
