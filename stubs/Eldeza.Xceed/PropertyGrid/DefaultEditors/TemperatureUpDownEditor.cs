// Stands in for TemperatureUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Xceed.Toolkit.PropertyGrid.Editors.DefaultEditors
{
    /// <summary>
    /// Edits a temperature in degrees Celsius with a <see cref="DoubleUpDown"/>; disabled when read-only.
    /// </summary>
    public class TemperatureUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        public bool IsReadOnly { get; set; }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            base.SetControlProperties(propertyItem);
            Editor!.IsEnabled = !IsReadOnly;
        }

        protected override IValueConverter CreateValueConverter() => new CelsiusConverter();

        private sealed class CelsiusConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Temperature temperature ? ValueObjectsAccess.Kelvin.ValueInCelsius(temperature.Kelvin) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double celsius && Temperature.TryCreate(ValueObjectsAccess.Kelvin.FromCelsius(celsius), out var temperature)
                    ? temperature
                    : DependencyProperty.UnsetValue;
        }
    }
}
