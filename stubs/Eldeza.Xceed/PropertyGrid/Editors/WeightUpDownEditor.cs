// Stands in for WeightUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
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
    /// Edits a weight in kilograms with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class WeightUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Weight weight ? ValueObjectsAccess.Kilogram.ValueInKilogram(weight.Kilogram) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double number && Weight.TryCreate(ValueObjectsAccess.Kilogram.FromKilogram(number), out var weight)
                    ? weight
                    : DependencyProperty.UnsetValue;
        }
    }
}
