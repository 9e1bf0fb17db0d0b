// Stands in for SpeedUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a speed in meters per second with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class SpeedUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Speed speed ? ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(speed.MeterPerSecond) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double number && Speed.TryCreate(ValueObjectsAccess.Meter.FromMeter(number) / ValueObjectsAccess.Second.FromSecond(1d), out var speed)
                    ? speed
                    : DependencyProperty.UnsetValue;
        }
    }
}
