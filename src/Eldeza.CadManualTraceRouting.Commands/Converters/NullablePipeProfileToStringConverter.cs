/*
 * Converts between a nullable PipeProfileType and its localized display text in a WPF binding.
 * Both directions go through a localized enum converter that is built once per converter instance.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Windows.Data;

namespace Eldeza.CadManualTraceRouting.Commands.Converters
{
    public sealed class NullablePipeProfileToStringConverter : IValueConverter
    {
        private readonly IConcurrentLocalizedConverter _localizedEnumConverter = new ConcurrentLocalizedEnumConverter<PipeProfileType>();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null becomes empty text, and any value that is neither null nor a PipeProfileType
            // passes through unchanged.
            if (value is null) 
            {
                return string.Empty;
            }

            if (value is PipeProfileType pipeProfileType)
            {
                return _localizedEnumConverter.Convert(pipeProfileType);
            }

            return value;
        }

        public object? ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is null) 
            {
                return null; 
            }

            if (value is string sValue)
            {
                // Empty text maps back to null, the inverse of how Convert shows a null profile.
                if(string.IsNullOrEmpty(sValue))
                {
                    return null;
                }    

                return _localizedEnumConverter.ConvertBack(sValue);
            }

            return value;
        }
    }
}
