using System;
using System.Globalization;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.RepositoryEditors
{
    internal sealed partial class RepositoryObjectIdStringConverter
    {
        /// <summary>
        /// Shows an id as the name of its suggestion among the range valid values; an id that is
        /// not suggested, or no suggestions, show nothing.
        /// </summary>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is not RepositoryObjectId id
                || !_propertyDescription.TryCastRangeValidValues<RepositoryObjectIdSuggestion>(out var all))
                return null;

            return all.FirstOrDefault(s => s.RepositoryObjectId.Equals(id))?.Name;
        }
    }
}
