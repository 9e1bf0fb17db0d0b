using System;
using System.Globalization;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.RepositoryEditors
{
    internal sealed partial class InstanceIdStringConverter
    {
        /// <summary>
        /// Shows an id as the name of its suggestion among the range valid values; an id that is
        /// not suggested, or no suggestions, show nothing.
        /// </summary>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is not InstanceId id
                || !_propertyDescription.TryCastRangeValidValues<InstanceIdSuggestion>(out var all))
                return null;

            return all.FirstOrDefault(s => s.InstanceId.Equals(id))?.Name;
        }
    }
}
