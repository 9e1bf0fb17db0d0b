/*
 * Builds a property-grid check combo box for a collection of custom enum values. It keeps one
 * observable list that holds every allowed value, followed by any selected value that is no longer
 * allowed, marked outdated. The constructor fills the list and subscribes to the description's
 * events: a change of allowed values rebuilds the list, and a change of the value patches only the
 * outdated entries. ResolveValueBinding gives that list to the control and maps its display, value
 * and selection members. Values pass through the collection converter, and the sort delegate
 * orders items by the same list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.DefaultEditors;
using Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class CustomEnumCheckComboBoxEditor : TypeEditor<CheckComboBox>
	{
		/// <summary>
		/// Shared by the control's own text and the tooltip converter, so both join selected names
		/// the same way.
		/// </summary>
		private const string Delimiter = ", ";
		/// <summary>
		/// Given once to the control as ItemsSource and changed in place, never replaced, so the
		/// control follows it through collection notifications.
		/// </summary>
		private readonly ObservableCollection<CustomEnumCollectionValue> _collection = new();
		private readonly IValueConverter _valueConverter;
		private readonly IValueConverter _tooltipConverter;

		public CustomEnumCheckComboBoxEditor(IPropertyDescription propertyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
			_valueConverter = new CustomEnumCollectionToValuesConverter(propertyDescription);
			_tooltipConverter = new CustomEnumCollectionToStringConverter(propertyDescription, Delimiter);
            // The list is filled before the handlers are attached, so it already exists when the
            // editor control is created.
            InvalidateCollection(propertyDescription);
            propertyDescription.RangeValidValuesChanged += (_, _) => InvalidateCollection(propertyDescription);
			propertyDescription.ValueChanged += (_, _) => InvalidateOutdatedValues(propertyDescription);
		}

        /// <summary>
        /// Copied to the control only in ResolveValueBinding, so it must be set before that call to
        /// have any effect.
        /// </summary>
        public bool IsReadOnly { get; set; }

        protected override CheckComboBox CreateEditor()
		{
			PropertyGridCheckComboBox editor = new PropertyGridCheckComboBox { Delimiter = Delimiter, ItemSorter = SortItems };
			return editor;
        }

		protected override void SetValueDependencyProperty()
		{
			base.SetValueProperty(Eldeza.Xceed.Wpf.Toolkit.Primitives.Selector.SelectedValuesProperty);
		}

		protected override void SetControlProperties(PropertyItem propertyItem)
		{
			Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
			base.SetEditorWatermarkBinding(Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation.CheckComboBox.WatermarkProperty, propertyItem);
		}

		protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType, PropertyGridEditorResolver propertyGridEditorResolver)
		{
			Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
			Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));
			Guard.ThrowIf.Argument.IsNull(propertyGridEditorResolver, nameof(propertyGridEditorResolver));
			Guard.ThrowIf.Field.IsNull(Editor, nameof(Editor));
            // The member paths below name CustomEnumCollectionValue properties, so the list
            // entries are what the control shows, reads values from and toggles.
            Editor.ItemsSource = _collection;
			Editor.DisplayMemberPath = nameof(CustomEnumCollectionValue.DisplayName);
			Editor.ValueMemberPath = nameof(CustomEnumCollectionValue.Value);
            Editor.SelectedMemberPath = nameof(CustomEnumCollectionValue.IsSelected);
            // A read-only editor also hides the select-all option.
            Editor.IsSelectAllActive = !IsReadOnly;
            Editor.IsReadOnly = IsReadOnly;
            base.ResolveValueBinding(propertyItem, propertyType, propertyGridEditorResolver);
		}

		protected override IValueConverter CreateValueConverter()
		{
			return _valueConverter;
		}

		protected override IValueConverter CreateTooltipConverter()
		{
			return _tooltipConverter;
		}

		/// <summary>
		/// Patches the list after a value change. It walks a snapshot so that entries can be
		/// removed during the loop. It drops an outdated entry that is no longer selected and keeps
		/// allowed entries. Selected values left without an entry are appended as outdated and
		/// selected. For example, with allowed A and B, outdated C in the list and a new value {A,
		/// D}: A matches, B stays, C is removed and D is added as outdated.
		/// </summary>
		private void InvalidateOutdatedValues(IPropertyDescription propertyDescription)
		{
			HashSet<CustomEnumValue> selectedValues = GetSelectedValues(propertyDescription);
			foreach (CustomEnumCollectionValue collectionElement in _collection.ToArray())
			{
				if (!selectedValues.Remove(collectionElement.Value) && collectionElement.IsOutdated)
				{
					_collection.Remove(collectionElement);
				}
			}
			
			foreach (CustomEnumValue selectedValue in selectedValues)
			{
				_collection.Add(new(selectedValue, isOutdated: true) { IsSelected = true });
			}
		}

		/// <summary>
		/// Rebuilds the list from scratch. Allowed values come first in their given order, each
		/// selected if present in the value. Selected values not among the allowed ones follow as
		/// outdated, selected entries.
		/// </summary>
		private void InvalidateCollection(IPropertyDescription propertyDescription)
		{
			_collection.Clear();
			HashSet<CustomEnumValue> selectedValues = GetSelectedValues(propertyDescription);
			foreach (CustomEnumValue allowedCustomEnumValue in propertyDescription.CastRangeValidValuesOrThrow<CustomEnumValue>())
			{
				bool isSelected = selectedValues.Remove(allowedCustomEnumValue);
				_collection.Add(new(allowedCustomEnumValue, isOutdated: false) { IsSelected = isSelected });
			}
			
			foreach (CustomEnumValue selectedValue in selectedValues)
			{
				_collection.Add(new(selectedValue, isOutdated: true) { IsSelected = true });
			}
		}

		private static HashSet<CustomEnumValue> GetSelectedValues(IPropertyDescription propertyDescription)
		{
			// A null value or any other type counts as no selection; the hash set also collapses
			// duplicate values.
			if (propertyDescription.GetValue() is not IReadOnlyCollection<CustomEnumValue> selectedValues)
			{
				return new();
			}

			return selectedValues.ToHashSet();
		}

		private IEnumerable<object?> SortItems(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<object?> items)
		{
			// Uses _collection as the ordering template, matched by DisplayName, so the control
			// lists items in the same order as the list.
			return SorterBasedOnTemplateCollection.SortItems(items, _collection, value => value.DisplayName);
		}
	}
}
