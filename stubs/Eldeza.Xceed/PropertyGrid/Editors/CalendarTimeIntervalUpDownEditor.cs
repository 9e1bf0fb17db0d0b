// Stands in for CalendarTimeIntervalUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a calendar time interval in months with an <see cref="IntegerUpDown"/>.
    /// </summary>
    public class CalendarTimeIntervalUpDownEditor : UpDownEditor<IntegerUpDown, int?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is CalendarTimeInterval unitValue ? ValueObjectsAccess.Month.ValueInMonth(unitValue.Month) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            {
                if (value is not int number)
                {
                    return DependencyProperty.UnsetValue;
                }

                try
                {
                    return CalendarTimeInterval.CreateOrThrow(ValueObjectsAccess.Month.FromMonth(number));
                }
                catch (ArgumentOutOfRangeException)
                {
                    // A number the value object refuses leaves the property as it was.
                    return DependencyProperty.UnsetValue;
                }
            }
        }
    }
}
