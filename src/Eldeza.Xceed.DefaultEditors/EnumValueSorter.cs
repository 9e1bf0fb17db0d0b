/*
 * Orders check combo box items using the enum's declared values as a template, with each value's
 * localized name passed to the shared template sorter. It is created by reflection in
 * EnumCheckComboBoxEditor and called through IValueSorter.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using Eldeza.Localization;

namespace Eldeza.Xceed.DefaultEditors
{
	internal sealed class EnumValueSorter<TEnum> : IValueSorter where TEnum : struct, Enum
	{
		private readonly Eldeza.Localization.ConcurrentLocalizedEnumConverter<TEnum> _concurrentLocalizedConverter = new();
		public IEnumerable<object> SortItems(ConstantList<object> itemsToSort)
		{
			// An uninitialized ConstantList struct is rejected before any sorting work starts.
			Guard.ThrowIf.Argument.IsStructNotInitialized(itemsToSort.IsValid, nameof(itemsToSort));
			var templateCollection = Enum.GetValues<TEnum>();
			return SorterBasedOnTemplateCollection.SortItems(itemsToSort, templateCollection, enumValue =>
			{
				// One converter instance per sorter is reused for every value in the sort.
				return _concurrentLocalizedConverter.Convert(enumValue);
			});
		}
	}
}
