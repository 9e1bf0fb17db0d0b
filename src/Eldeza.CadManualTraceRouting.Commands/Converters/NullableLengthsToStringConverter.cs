/*
 * Formats a sequence of nullable lengths into a list of millimetre strings for display, with the
 * same format as the single-value converter. Each null becomes an empty string, so the list keeps
 * one entry per input.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Eldeza.CadManualTraceRouting.Commands.Converters
{
    public sealed class NullableLengthsToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only sequences typed with the nullable element match; a sequence of non-nullable
            // Length is returned unchanged.
            if (value is IEnumerable<Length?> lengths)
            {
                return lengths.Select(l =>
                    l is null
                        ? string.Empty
                        : ValueObjectsAccess.Meter.ValueInMillimeter(l.Value.Meter).ToString("0.###;-0.###;0")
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
