/*
 * Builds a property-grid multi-select editor whose check rows mirror the property's range of valid
 * values. The constructor fills one row collection and refills that same instance whenever the
 * range changes, so the control bound to it in ResolveValueBinding sees the new rows without
 * rebinding. ResolveValueBinding maps the control's display, value and selection members onto the
 * row properties before the base binding runs. The converters and element factory passed in decide
 * each row's text, the bound value and the tooltip.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Data;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.DefaultEditors;
using Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Multi-select editor of a list of T: one check row per range valid value (made by the element
    /// factory), rebuilt when the range changes; the value converter turns the list into the checked
    /// values and back, the tooltip converter into text.
    /// </summary>
    public sealed class CheckComboBoxEditor<T> : TypeEditor<CheckComboBox>
    {
        private readonly ObservableCollection<CollectionElementValue> _collection = new();
        private readonly IValueConverter _valueConverter;
        private readonly IValueConverter _tooltipConverter;
        private readonly string _delimiter;
        /// <summary>
        /// Turns one range value into its row; it is called once per value on every rebuild.
        /// </summary>
        private readonly Func<object, CollectionElementValue> _elementFactory;

        public CheckComboBoxEditor(
            IPropertyDescription propertyDescription,
            IValueConverter valueConverter,
            IValueConverter tooltipConverter,
            string delimiter,
            Func<object, CollectionElementValue> elementFactory)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(valueConverter, nameof(valueConverter));
            Guard.ThrowIf.Argument.IsNull(tooltipConverter, nameof(tooltipConverter));
            Guard.ThrowIf.Argument.IsNull(delimiter, nameof(delimiter));
            Guard.ThrowIf.Argument.IsNull(elementFactory, nameof(elementFactory));
            _valueConverter = valueConverter;
            _tooltipConverter = tooltipConverter;
            _delimiter = delimiter;
            _elementFactory = elementFactory;
            // Fills the rows once up front, since the event below fires only on later range
            // changes.
            InvalidateCollection(propertyDescription);
            propertyDescription.RangeValidValuesChanged += (_, _) => InvalidateCollection(propertyDescription);
        }

        /// <summary>
        /// Read only in ResolveValueBinding, so a change made after the control is bound does not
        /// reach it.
        /// </summary>
        public bool IsReadOnly { get; set; }

        protected override CheckComboBox CreateEditor() =>
            new PropertyGridCheckComboBox { Delimiter = _delimiter, ItemSorter = SortItems };

        protected override void SetValueDependencyProperty() =>
            SetValueProperty(Eldeza.Xceed.Wpf.Toolkit.Primitives.Selector.SelectedValuesProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            SetEditorWatermarkBinding(CheckComboBox.WatermarkProperty, propertyItem);
        }

        protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType,
            PropertyGridEditorResolver propertyGridEditorResolver)
        {
            // Binding needs the control already created; a null Editor throws here.
            Guard.ThrowIf.Field.IsNull(Editor, nameof(Editor));
            Editor.ItemsSource = _collection;
            Editor.DisplayMemberPath = nameof(CollectionElementValue.DisplayName);
            Editor.ValueMemberPath = nameof(CollectionElementValue.Value);
            Editor.SelectedMemberPath = nameof(CollectionElementValue.IsSelected);
            // Read-only editors also lose select-all, so no rows can be checked in one step.
            Editor.IsSelectAllActive = !IsReadOnly;
            Editor.IsReadOnly = IsReadOnly;
            base.ResolveValueBinding(propertyItem, propertyType, propertyGridEditorResolver);
        }

        protected override IValueConverter CreateValueConverter() => _valueConverter;

        protected override IValueConverter CreateTooltipConverter() => _tooltipConverter;

        /// <summary>
        /// No range of valid values leaves the list empty.
        /// </summary>
        private void InvalidateCollection(IPropertyDescription propertyDescription)
        {
            // Rows are rebuilt as new objects, so check marks held in the old rows are dropped.
            // Example: a range of three values yields three rows in that order, while a null range
            // or null Values yields none.
            _collection.Clear();
            foreach (var value in propertyDescription.RangeValidValues?.Values ?? Array.Empty<object>())
            {
                _collection.Add(_elementFactory(value));
            }
        }

        /// <summary>
        /// The checked texts follow the order of the rows.
        /// </summary>
        private IEnumerable<object> SortItems(ConstantList<object> items) =>
            SorterBasedOnTemplateCollection.SortItems(items, _collection, element => element.DisplayName);
    }
}
