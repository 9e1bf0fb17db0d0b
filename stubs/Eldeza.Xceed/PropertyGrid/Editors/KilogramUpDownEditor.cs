// Stands in for KilogramUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a mass in kilograms (the SI unit itself) with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class KilogramUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Kilogram kilogram ? ValueObjectsAccess.Kilogram.ValueInKilogram(kilogram) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double number ? ValueObjectsAccess.Kilogram.FromKilogram(number) : DependencyProperty.UnsetValue;
        }
    }
}
