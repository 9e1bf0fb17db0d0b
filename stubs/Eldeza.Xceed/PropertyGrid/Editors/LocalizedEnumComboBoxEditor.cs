// Stands in for LocalizedEnumComboBoxEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.Localization;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Picks a value of the enumeration given, each shown by its localized name (the enumeration carries
    /// <see cref="LocalizeEnumAttribute"/>).
    /// </summary>
    public class LocalizedEnumComboBoxEditor : ComboBoxEditor
    {
        private readonly Type _enumType;

        public LocalizedEnumComboBoxEditor(Type enumType, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(enumType, nameof(enumType));
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            _enumType = enumType;
        }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = new NameConverter(_enumType) });
            Editor.ItemTemplate = new DataTemplate { VisualTree = text };
        }

        protected override IEnumerable? CreateItemsSource(Type propertyType) => Enum.GetValues(_enumType);

        /// <summary>The localized name of a value of the enumeration.</summary>
        private sealed class NameConverter : IValueConverter
        {
            private readonly IConcurrentLocalizedConverter _converter;

            public NameConverter(Type enumType) =>
                _converter = (IConcurrentLocalizedConverter)Activator.CreateInstance(
                    typeof(ConcurrentLocalizedEnumConverter<>).MakeGenericType(enumType))!;

            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Enum enumValue ? _converter.Convert(enumValue) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                DependencyProperty.UnsetValue;
        }
    }
}
