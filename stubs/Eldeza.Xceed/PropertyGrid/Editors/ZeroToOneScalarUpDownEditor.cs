// Stands in for ZeroToOneScalarUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a scalar from zero to one with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class ZeroToOneScalarUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is ZeroToOneScalar unitValue ? (double)unitValue : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            {
                if (value is not double number)
                {
                    return DependencyProperty.UnsetValue;
                }

                try
                {
                    return ValueObjectsAccess.ZeroToOneScalar.CreateOrThrow(number);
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
