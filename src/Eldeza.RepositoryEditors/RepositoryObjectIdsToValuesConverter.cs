/*
 * Converts between a stored list of RepositoryObjectId values and the non-generic IList of ids
 * checked in the editor, keeping only ids found among the property's range-valid suggestions. With
 * inverse set, the stored list holds the unchecked ids. Convert then yields the suggestions that
 * are not stored, and ConvertBack yields the suggestions that are not checked, so both directions
 * agree on the excluded set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Guard;

namespace Eldeza.RepositoryEditors
{
    public sealed class RepositoryObjectIdsToValuesConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly bool _inverse;


        [Localizable(false)]
        public RepositoryObjectIdsToValuesConverter(IPropertyDescription propertyDescription, bool inverse)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            _propertyDescription = propertyDescription;
            _inverse = inverse;
        }


        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is IReadOnlyList<RepositoryObjectId> ids)
            {
                if (!_propertyDescription.TryCastRangeValidValues<RepositoryObjectIdSuggestion>(out var all))
                    return null;

                // Example with suggestions A, B and C: stored [A, C] checks A and C, and inverse
                // checks only B.
                var allIds = new HashSet<RepositoryObjectId>(all.Select(i => i.RepositoryObjectId));
                List<RepositoryObjectId> selectedIds;

                if (_inverse)
                    selectedIds = allIds.Where(id => !ids.Contains(id)).ToList();
                else
                    selectedIds = ids.Where(id => allIds.Contains(id)).ToList();


                // ArrayList.Adapter exposes selectedIds as a non-generic IList by wrapping it
                // rather than copying it.
                return ArrayList.Adapter(selectedIds);
            }

            // A value of any other type gives null rather than an exception.
            return null;
        }


        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (!_propertyDescription.TryCastRangeValidValues<RepositoryObjectIdSuggestion>(out var all))
                return null;

            // A null or non-list value means nothing is checked: non-inverse returns an empty
            // list, and inverse returns every suggestion id.
            var selectedList = value as IList ?? new ArrayList();
            var allIds = all.Select(s => s.RepositoryObjectId);
            List<RepositoryObjectId> selectedIds;

            // Both branches iterate the suggestions, so the result is in suggestion order and
            // omits any checked id that has no suggestion.
            if (_inverse)
                selectedIds = allIds.Where(id => !selectedList.Contains(id)).ToList();
            else
                selectedIds = allIds.Where(id => selectedList.Contains(id)).ToList();


            return selectedIds;
        }
    }
}
