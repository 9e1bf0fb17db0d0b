/*
 * Converter that keeps the property description it is built with. ConvertBack returns null for
 * every input, so edited text never produces an id here.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Guard;

namespace Eldeza.RepositoryEditors
{
    internal sealed partial class InstanceIdStringConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;


        public InstanceIdStringConverter(IPropertyDescription propertyDescription)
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
