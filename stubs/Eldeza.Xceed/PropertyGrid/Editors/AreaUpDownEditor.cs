// Stands in for AreaUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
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
    /// Edits an area in square meters with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class AreaUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Area area ? ValueObjectsAccess.SquareMeter.ValueInSquareMeter(area.SquareMeter) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double number && Area.TryCreate(ValueObjectsAccess.SquareMeter.FromSquareMeter(number), out var area)
                    ? area
                    : DependencyProperty.UnsetValue;
        }
    }
}
