/*
 * Drives a searchable drop-down whose items are wrappers that pair an
 * IfcMappingEldezaPropertyTypeInfo with its display string. The property value is an info object,
 * so a value converter maps between info and wrapper for SelectedItem, while search filters on
 * each wrapper's Representation. A range change passes the new valid range and the current value
 * to the collection's UpdateItemsAndCurrentValue. A value change removes a wrapper that has fallen
 * out of range unless it holds the current value, and adds a wrapper for the current value when
 * none exists. The collection calls back into CreateWrapper to build wrappers and into
 * UpdateSelectedValue to move the selection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Prisarix.Common.Guard;
using System.Globalization;
using System.Linq;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcMappingEldezaPropertyTypeInfoEditor : Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors.SearchableDropDownListEditorBase
    {
        private readonly PropertyPage.Interfaces.IPropertyDescription _propertyDescription;
        private readonly IfcMappingEldezaPropertyTypeInfoToStringConverter _toStringConverter;
        private readonly IfcMappingEldezaPropertyTypeInfoObservableCollection _items;
        private readonly IfcMappingEldezaPropertyTypeInfoToWrapperConverter _toWrapperConverter;
        private readonly IfcMappingEldezaPropertyTypeInfoWrapperToStringConverter _wrapperToStringConverter = new();

        public IfcMappingEldezaPropertyTypeInfoEditor(PropertyPage.Interfaces.IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull<PropertyPage.Interfaces.IPropertyDescription>(propertyDescription, "propertyDescription");
            _propertyDescription = propertyDescription;
            _toStringConverter = new();
            // The wrapper converter is given the same string converter and the property
            // description.
            _toWrapperConverter = new(_toStringConverter, _propertyDescription);
            // Both callbacks are in place before the first fill on the next line.
            _items = new(CreateWrapper, UpdateSelectedValue);
            // Initial fill from the current range and value. If the drop-down has not been created
            // yet, UpdateSelectedValue ignores any selection change.
            UpdateItemsOnRangeValidValuesChanged();
            ((global::Eldeza.PropertyPage.Interfaces.IRangeValidValuesChanged)propertyDescription).RangeValidValuesChanged += delegate (object _, EventArgs _)
            {
                UpdateItemsOnRangeValidValuesChanged();
            };
            ((global::Eldeza.PropertyPage.Interfaces.IValueChanged)propertyDescription).ValueChanged += delegate (object _, EventArgs _)
            {
                UpdateItemsOnValueChanged();
            };
        }

        protected override string FilterMemberPath
        {
            get
            {
                return "Representation";
            }
        }

        protected override System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return _items;
            }
        }

        protected override IValueConverter DisplayTextConverter
        {
            get
            {
                return _wrapperToStringConverter;
            }
        }

        protected override IValueConverter CreateTooltipConverter()
        {
            // Tooltips format the bare info value, while the display text formats the wrapper.
            return _toStringConverter;
        }

        protected override IValueConverter CreateValueConverter()
        {
            // Converts between the info stored in the property and the wrapper used as
            // SelectedItem.
            return _toWrapperConverter;
        }

        protected override void SetValueDependencyProperty()
        {
            SetValueProperty(global::Eldeza.Xceed.Wpf.Toolkit.SearchableDropDownList.SearchableDropDownList.SelectedItemProperty);
        }

        private void UpdateItemsOnValueChanged()
        {
            object currentValue = _propertyDescription.GetValue();
            var validInfo = _propertyDescription.CastRangeValidValuesOrThrow<IfcMappingEldezaPropertyTypeInfo>();
            // SingleOrDefault expects at most one wrapper outside the range; with two or more it
            // throws InvalidOperationException.
            IfcMappingEldezaPropertyTypeInfoWrapper? notInRangeWrapper = _items.SingleOrDefault<IfcMappingEldezaPropertyTypeInfoWrapper>((IfcMappingEldezaPropertyTypeInfoWrapper wrapper) => !validInfo.Contains(wrapper.Value));
            // An out-of-range wrapper is dropped only if it is not the current value. Example: the
            // range is {A,B}, the list holds A, B and C, and the value changes from C to A, so C
            // is removed.
            if (((notInRangeWrapper != null) ? notInRangeWrapper.Value : null) != null && !notInRangeWrapper!.Value.Equals(currentValue))
            {
                _items.Remove(notInRangeWrapper);
            }
            IfcMappingEldezaPropertyTypeInfo? currentInfoValue = currentValue as IfcMappingEldezaPropertyTypeInfo;
            // A wrapper is added only when the value is an info object and no wrapper holds an
            // equal value; the new wrapper goes to the end of the list.
            if (currentInfoValue != null && _items.All<IfcMappingEldezaPropertyTypeInfoWrapper>((IfcMappingEldezaPropertyTypeInfoWrapper wrapper) => !currentValue.Equals(wrapper.Value)))
            {
                IfcMappingEldezaPropertyTypeInfoWrapper? currentWrapper = CreateWrapper(currentInfoValue);
                if (currentWrapper != null)
                {
                    _items.Add(currentWrapper);
                }
            }
        }

        private void UpdateItemsOnRangeValidValuesChanged()
        {
            var updateInRange = _propertyDescription.CastRangeValidValuesOrThrow<IfcMappingEldezaPropertyTypeInfo>();
            // A value that is not an info object, such as null, is passed on as null.
            _items.UpdateItemsAndCurrentValue(updateInRange, _propertyDescription.GetValue() as IfcMappingEldezaPropertyTypeInfo);
        }

        private IfcMappingEldezaPropertyTypeInfoWrapper CreateWrapper(IfcMappingEldezaPropertyTypeInfo info)
        {
            IfcMappingEldezaPropertyTypeInfoWrapper? wrapper = (IfcMappingEldezaPropertyTypeInfoWrapper?)_toWrapperConverter.Convert(info, typeof(IfcMappingEldezaPropertyTypeInfoWrapper), null, CultureInfo.CurrentCulture);
            return wrapper!;
        }

        private void UpdateSelectedValue(IfcMappingEldezaPropertyTypeInfoWrapper? wrapperOfItem)
        {
            // Editor is null until the base class has created the drop-down; calls made before
            // that change nothing.
            if (base.Editor != null)
            {
                base.Editor.SelectedItem = wrapperOfItem;
            }
        }
    }
}
