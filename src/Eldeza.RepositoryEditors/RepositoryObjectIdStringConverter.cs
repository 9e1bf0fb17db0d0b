/*
 * Converter that stores the property description passed to its constructor. ConvertBack returns
 * null whatever it receives, so no id is produced from edited text here.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Guard;

namespace Eldeza.RepositoryEditors
{
    internal sealed partial class RepositoryObjectIdStringConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;


        public RepositoryObjectIdStringConverter(IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

           _propertyDescription = propertyDescription;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
