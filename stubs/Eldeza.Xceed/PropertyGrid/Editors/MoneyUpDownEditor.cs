// Stands in for MoneyUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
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
    /// Edits an amount of money in conventional units with a <see cref="DecimalUpDown"/>.
    /// </summary>
    public class MoneyUpDownEditor : UpDownEditor<DecimalUpDown, decimal?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Money money ? ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(money.ConventionalUnits) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            {
                if (value is not decimal number)
                {
                    return DependencyProperty.UnsetValue;
                }

                try
                {
                    return Money.CreateOrThrow(ValueObjectsAccess.ConventionalUnits.FromConventionalUnits(number));
                }
                catch (ArgumentOutOfRangeException)
                {
                    // A negative amount leaves the property as it was.
                    return DependencyProperty.UnsetValue;
                }
            }
        }
    }
}
