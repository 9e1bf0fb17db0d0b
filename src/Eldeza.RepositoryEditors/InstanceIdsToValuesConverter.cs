/*
 * Converts between a stored list of InstanceId values and the non-generic IList of ids checked in
 * the editor, keeping only ids that appear among the property's range-valid suggestions. When
 * inverse is set, the stored list holds the unchecked ids. Convert then returns the suggestions
 * that are not stored, and ConvertBack returns the suggestions that are not checked, so both steps
 * agree on which ids are excluded.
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
    public sealed class InstanceIdsToValuesConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly bool _inverse;


        [Localizable(false)]
        public InstanceIdsToValuesConverter(IPropertyDescription propertyDescription, bool inverse)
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

            if (value is IReadOnlyList<InstanceId> ids)
            {
                if (!_propertyDescription.TryCastRangeValidValues<InstanceIdSuggestion>(out var all))
                    return null;

                // Example with suggestions A, B and C: stored [A, C] checks A and C, while inverse
                // checks only B.
                var allIds = new HashSet<InstanceId>(all.Select(i => i.InstanceId));
                List<InstanceId> selectedIds;

                if (_inverse)
                    selectedIds = allIds.Where(id => !ids.Contains(id)).ToList();
                else
                    selectedIds = ids.Where(id => allIds.Contains(id)).ToList();


                // ArrayList.Adapter wraps selectedIds as a non-generic IList without copying it.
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
            if (!_propertyDescription.TryCastRangeValidValues<InstanceIdSuggestion>(out var all))
                return null;

            // A null or non-list value counts as nothing checked: non-inverse gives an empty list,
            // and inverse gives every suggestion id.
            var selectedList = value as IList ?? new ArrayList();
            var allIds = all.Select(s => s.InstanceId);
            List<InstanceId> selectedIds;

            // Both branches walk the suggestions, so the result follows suggestion order and drops
            // any checked id that no suggestion has.
            if (_inverse)
                selectedIds = allIds.Where(id => !selectedList.Contains(id)).ToList();
            else
                selectedIds = allIds.Where(id => selectedList.Contains(id)).ToList();


            return selectedIds;
        }
    }
}
