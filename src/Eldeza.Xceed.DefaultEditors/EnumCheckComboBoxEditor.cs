/*
 * Edits a collection of enum values as a check combo box with one row per enum member.
 * ResolveValueBinding finds the item type, fills the items from EnumHelper and builds the sorter.
 * The value and tooltip converters are closed over that same item type, so they depend on it
 * having been resolved first. Sorting falls back to the incoming order until a sorter exists, and
 * IsReadOnly is set by the resolver before binding.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.Core.Utilities;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using System.Windows.Data;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class EnumCheckComboBoxEditor : TypeEditor<CheckComboBox>
	{
		/// <summary>
		/// The same separator is used to join the combo box text and to build the tooltip
		/// converter, so both produce the same text.
		/// </summary>
		private const string Delimiter = ", ";
		/// <summary>
		/// This must be set before ResolveValueBinding runs, because that is where it is copied to
		/// the control and where it turns off select-all.
		/// </summary>
		public bool IsReadOnly { get; set; }
		protected override CheckComboBox CreateEditor() =>
			new PropertyGridCheckComboBox
			{
				Delimiter = Delimiter,
				ItemSorter = SortItems
			};

		protected override void SetValueDependencyProperty() => 
			base.SetValueProperty(CheckComboBox.SelectedValuesProperty);

		protected override void ResolveValueBinding(PropertyItem propertyItem, 
			Type propertyType, 
			PropertyGridEditorResolver propertyGridEditorResolver)
		{
			Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
			Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));
			Guard.ThrowIf.Argument.IsNull(propertyGridEditorResolver, nameof(propertyGridEditorResolver));

			// For a type like List<Color> this yields Color; a collection that is not a list gives
			// its item type as EnumCollectionEditorResolver accepts it, and a null means neither.
			var listType = ListUtilities.GetListItemType(propertyType) ?? ListUtilities.GetCollectionItemType(propertyType);
			Guard.ThrowIf.Variable.IsNull(listType);
			_listType = listType;
			// ToEnumValues is constrained to struct, Enum, so closing it over a non-enum item type
			// makes MakeGenericMethod throw an ArgumentException.
			var enumValuesMethod = EnumHelper.ToEnumValuesMethodInfo.MakeGenericMethod(listType);
			Guard.ThrowIf.Field.IsNull(Editor);
			Editor.ItemsSource = (System.Collections.IEnumerable?)enumValuesMethod.Invoke(null, Array.Empty<object>());
			// These paths name the DisplayName, Value and IsSelected properties of the EnumValue
			// items in the list.
			Editor.DisplayMemberPath = "DisplayName";
			Editor.ValueMemberPath = "Value";
			Editor.SelectedMemberPath = "IsSelected";
			// Select-all is offered only when the editor is editable.
			Editor.IsSelectAllActive = !this.IsReadOnly;
			Editor.IsReadOnly = IsReadOnly;
			var enumValueSorterType = typeof(EnumValueSorter<>).MakeGenericType(_listType);
			// The sorter is created after the control, so SortItems passes items through unsorted
			// until this line has run.
			_enumValueSorter = (IValueSorter?)Activator.CreateInstance(enumValueSorterType);
			// The item type is stored and the control is set up before the base binding runs.
			base.ResolveValueBinding(propertyItem, propertyType, propertyGridEditorResolver);
		}

		protected override void SetControlProperties(PropertyItem propertyItem)
		{
			Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
			base.SetEditorWatermarkBinding(CheckComboBox.WatermarkProperty, propertyItem);
		}

		protected override IValueConverter CreateValueConverter()
		{
			// The converter's generic type comes from the item type resolved in
			// ResolveValueBinding, and this guard throws if that has not run yet.
			Guard.ThrowIf.Field.IsNull(_listType);
			var genericConverterType = typeof(EnumToValuesConverter<>).MakeGenericType(_listType);
			return (IValueConverter)Activator.CreateInstance(genericConverterType);
		}

		protected override IValueConverter CreateTooltipConverter()
		{
			Guard.ThrowIf.Field.IsNull(_listType);
			var converterType = typeof(EnumToStringConverter<>).MakeGenericType(_listType);
			// Delimiter is passed as the converter's single constructor argument, which matches
			// the text the control joins.
			return (IValueConverter)Activator.CreateInstance(converterType, Delimiter);
		}

		private IEnumerable<object> SortItems(ConstantList<object> items)
		{
			if (_enumValueSorter is null)
			{
				return items.AsEnumerable();
			}
			return _enumValueSorter.SortItems(items);
		}

		private Type? _listType;
		private IValueSorter? _enumValueSorter;
	}
}
