// Stands in for LinearWeightUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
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
    /// Edits a linear weight in kilograms per meter with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class LinearWeightUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is LinearWeight linearWeight ? ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(linearWeight.KilogramPerMeter) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            {
                if (value is not double number)
                {
                    return DependencyProperty.UnsetValue;
                }

                try
                {
                    return LinearWeight.CreateOrThrow(ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(number));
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
