/*
 * Converts between a list of RepositoryObjectId values and the delimiter-joined Names of the
 * matching suggestions in the property's range valid values. Convert looks up a Name for each id,
 * and ConvertBack splits the text and looks the ids back up by Name, so both directions depend on
 * one suggestion list. With inverse set, the stored list holds the excluded ids, and each
 * direction works on the complement of the suggestions.
 */
using System;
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
    public sealed class RepositoryObjectIdsToStringConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly string _delimiter;
        private readonly bool _inverse;


        [Localizable(false)]
        public RepositoryObjectIdsToStringConverter(
            IPropertyDescription propertyDescription,
            string delimiter,
            bool inverse)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(delimiter, nameof(delimiter));

            _propertyDescription = propertyDescription;
            _delimiter = delimiter;
            _inverse = inverse;
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // A non-null value of any other type falls through to the null returned at the end of
            // the method.
            if (value is IReadOnlyList<RepositoryObjectId> ids)
            {
                if (!_propertyDescription.TryCastRangeValidValues<RepositoryObjectIdSuggestion>(out var all))
                    return null;

                // Suggestion ids must be unique, because ToDictionary throws on a duplicate key.
                var allStrings = all.ToDictionary(i => i.RepositoryObjectId, i=> i.Name);
                Dictionary<RepositoryObjectId, string> strings;

                // Example with suggestions A=Alpha, B=Beta and C=Gamma: ids [A, C] give Alpha and
                // Gamma joined by the delimiter. With inverse, the same ids give only Beta.
                if (_inverse)
                {
                    strings = new Dictionary<RepositoryObjectId, string>(allStrings);
                    foreach (var id in ids)
                        strings.Remove(id);
                }
                else
                {
                    strings = new Dictionary<RepositoryObjectId, string>();
                    foreach (var id in ids)
                    {
                        // Ids that no suggestion has are skipped, and a repeated id appears only
                        // once.
                        if (allStrings.TryGetValue(id, out var str))
                            strings[id] = str;
                    }
                }

                return string.Join(_delimiter, strings.Values);
            }


            return null;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value must be a string, or the cast throws. Only the exact delimiter splits:
            // with "; " the text "Alpha;Beta" stays one piece, matches no Name and is dropped.
            var strings = ((string)value).Split(new [] { _delimiter }, StringSplitOptions.RemoveEmptyEntries);

            if (!_propertyDescription.TryCastRangeValidValues<RepositoryObjectIdSuggestion>(out var all))
                return null;

            // Pieces match the Name shown by Convert.
            var allValues = all.ToDictionary(i => i.Name, i => i.RepositoryObjectId);
            Dictionary<string, RepositoryObjectId> values;

            if (_inverse)
            {
                // Inverse copies every suggestion and removes the named ones, so with the
                // suggestions above, "Beta" gives the ids of Alpha and Gamma.
                values = new Dictionary<string, RepositoryObjectId>(allValues);

                foreach (var str in strings)
                    values.Remove(str);
            }
            else
            {
                values = new Dictionary<string, RepositoryObjectId>();
                foreach (var str in strings)
                {
                    // Unmatched pieces are ignored. A duplicated piece is kept once.
                    if (allValues.TryGetValue(str, out var id))
                        values[str] = id;
                }
            }


            return values.Values.ToList();
        }
    }
}
