// Stands in for SourceComboBoxEditor<T> of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Picks the value from the items the source gives for the property (taken again when its range of
    /// valid values changes, T being the type of those values); each item is shown as the item
    /// converter's text, and the tooltip shows the value through the value converter.
    /// </summary>
    public class SourceComboBoxEditor<T> : ComboBoxEditor
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly IValueConverter _valueConverter;
        private readonly Func<IPropertyDescription, ConstantList<object>> _itemsSource;
        private readonly IValueConverter _itemConverter;

        public SourceComboBoxEditor(IPropertyDescription propertyDescription, IValueConverter valueConverter,
            Func<IPropertyDescription, ConstantList<object>> itemsSource, IValueConverter itemConverter)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(valueConverter, nameof(valueConverter));
            Guard.ThrowIf.Argument.IsNull(itemsSource, nameof(itemsSource));
            Guard.ThrowIf.Argument.IsNull(itemConverter, nameof(itemConverter));
            _propertyDescription = propertyDescription;
            _valueConverter = valueConverter;
            _itemsSource = itemsSource;
            _itemConverter = itemConverter;
        }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = _itemConverter });
            Editor.ItemTemplate = new DataTemplate { VisualTree = text };
            var editor = Editor;
            _propertyDescription.RangeValidValuesChanged += (_, _) => editor.ItemsSource = CreateItems();
        }

        protected override IEnumerable? CreateItemsSource(Type propertyType) => CreateItems();

        protected override IValueConverter? CreateTooltipConverter() => _valueConverter;

        private IEnumerable CreateItems() => _itemsSource(_propertyDescription).AsReadOnly();
    }
}
