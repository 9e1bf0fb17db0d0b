/*
 * Converts between a nullable Length and its millimetre text in a WPF binding. Convert formats the
 * value, and ConvertBack parses text back into a Length. Null becomes empty text in one direction
 * and null in the other.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CadManualTraceRouting.Commands.Converters
{
    public sealed class NullableLengthToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is null)
            {
                return string.Empty;
            }

            if (value is Length length)
            {
                // The three-section format writes up to three decimals and prints any value that
                // rounds to zero as 0, so 12.34567 becomes 12.346 and -0.0002 becomes 0.
                return ValueObjectsAccess.Meter.ValueInMillimeter(length.Meter).ToString("0.###;-0.###;0");
            }

            return value;
        }

        public object? ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is null)
            {
                return null;
            }

            if (value is string sValue)
            {
                // Empty or unparseable text, or a value that Length.TryCreate rejects, yields null
                // instead of throwing.
                if(!double.TryParse(sValue, out var lengthMM))
                {
                    return null;
                }

                if(Length.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(lengthMM), out var length))
                {
                    return length;
                }

                return null;
            }

            return value;
        }
    }
}
