// Stands in for VoltageUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.Xceed.Toolkit.PropertyGrid.Editors.DefaultEditors
{
    /// <summary>
    /// Edits a voltage in volts with a <see cref="DoubleUpDown"/>; disabled when read-only.
    /// </summary>
    public class VoltageUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        public bool IsReadOnly { get; set; }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            base.SetControlProperties(propertyItem);
            Editor!.IsEnabled = !IsReadOnly;
        }

        protected override IValueConverter CreateValueConverter() => new VoltConverter();

        private sealed class VoltConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is Voltage voltage ? ValueObjectsAccess.Volt.ValueInVolt(voltage.Volt) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double volts && volts >= 0 ? Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(volts)) : DependencyProperty.UnsetValue;
        }
    }
}
