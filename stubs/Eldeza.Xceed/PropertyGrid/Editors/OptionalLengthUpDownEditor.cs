// Stands in for OptionalLengthUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.CommonValueObjects;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an optional length in millimeters with a <see cref="DoubleUpDown"/>: no number is a length not set;
    /// disabled when read-only.
    /// </summary>
    public class OptionalLengthUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is OptionalLength { ValueIsSet: true } length ? ValueObjectsAccess.Meter.ValueInMillimeter(length.Value.Meter) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value switch
                {
                    null => OptionalLength.NotSet,
                    double number when Length.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(number), out var length) => new OptionalLength(length),
                    _ => DependencyProperty.UnsetValue
                };
        }
    }
}
