/*
 * Turns a sequence of nullable PipeProfileType values into a list of localized strings, one per
 * input, with an empty string for each null. It uses its own localized enum converter.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Eldeza.CadManualTraceRouting.Commands.Converters
{
    public sealed class NullablePipeProfilesToStringConverter : IValueConverter
    {
        private readonly IConcurrentLocalizedConverter _localizedEnumConverter = new ConcurrentLocalizedEnumConverter<PipeProfileType>();
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only sequences typed with the nullable element match; any other value, including a
            // sequence of non-nullable profiles, is returned as is.
            if (value is IEnumerable<PipeProfileType?> pipeProfileTypes)
            {
                return pipeProfileTypes.Select(t =>
                        !t.HasValue ? string.Empty : _localizedEnumConverter.Convert(t)
                ).ToList();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
