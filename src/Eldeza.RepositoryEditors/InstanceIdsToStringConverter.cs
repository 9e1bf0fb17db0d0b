/*
 * Converts between a list of InstanceId values and the delimiter-joined Names of the matching
 * suggestions in the property's range valid values. Convert maps ids to Names, and ConvertBack
 * maps split text back to ids through a reverse Name lookup, so both directions rely on the same
 * suggestion list. When inverse is set, the stored list names the ids that are left out, and both
 * directions work on the complement of the suggestions.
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
    public sealed class InstanceIdsToStringConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly string _delimiter;
        private readonly bool _inverse;


        [Localizable(false)]
        public InstanceIdsToStringConverter(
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

            // A non-null value that is not an IReadOnlyList<InstanceId> reaches the
            // NotSupportedException below.
            if (value is IReadOnlyList<InstanceId> ids)
            {
                if (!_propertyDescription.TryCastRangeValidValues<InstanceIdSuggestion>(out var all))
                    return null;

                // Suggestion ids must be distinct, because ToDictionary throws on a duplicate key.
                var allStrings = all.ToDictionary(i => i.InstanceId, i=> i.Name);
                Dictionary<InstanceId, string> strings;

                // Example with suggestions A=Alpha, B=Beta and C=Gamma: ids [A, C] give Alpha and
                // Gamma joined by the delimiter. With inverse, the same ids give only Beta, the
                // one id not listed.
                if (_inverse)
                {
                    strings = new Dictionary<InstanceId, string>(allStrings);
                    foreach (var id in ids)
                        strings.Remove(id);
                }
                else
                {
                    strings = new Dictionary<InstanceId, string>();
                    foreach (var id in ids)
                    {
                        // Ids with no suggestion are dropped, and a repeated id is shown only
                        // once.
                        if (allStrings.TryGetValue(id, out var str))
                            strings[id] = str;
                    }
                }

                return string.Join(_delimiter, strings.Values);
            }


            throw new NotSupportedException();
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value must be a string, or the cast throws. Splitting needs the exact delimiter:
            // with "; " the text "Alpha;Beta" stays one piece, matches no Name and is dropped.
            var strings = ((string)value).Split(new [] { _delimiter }, StringSplitOptions.RemoveEmptyEntries);

            if (!_propertyDescription.TryCastRangeValidValues<InstanceIdSuggestion>(out var all))
                return null;

            // Text pieces are matched against the Name shown by Convert.
            var allValues = all.ToDictionary(i => i.Name, i => i.InstanceId);
            Dictionary<string, InstanceId> values;

            if (_inverse)
            {
                // Inverse starts from every suggestion and removes the named ones, so with the
                // suggestions above, "Beta" gives the ids of Alpha and Gamma.
                values = new Dictionary<string, InstanceId>(allValues);

                foreach (var str in strings)
                    values.Remove(str);
            }
            else
            {
                values = new Dictionary<string, InstanceId>();
                foreach (var str in strings)
                {
                    // Unknown text is ignored. A repeated piece is kept once.
                    if (allValues.TryGetValue(str, out var id))
                        values[str] = id;
                }
            }


            return values.Values.ToList();
        }
    }
}
