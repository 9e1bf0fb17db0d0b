// Stands in for VolumetricFlowUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a volumetric flow in cubic meters per hour with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class VolumetricFlowUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
        protected override IValueConverter CreateValueConverter() => new UnitConverter();

        private sealed class UnitConverter : IValueConverter
        {
            public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is VolumetricFlow flow ? ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerHour(flow.CubicMeterPerSecond) : null;

            public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is double number && VolumetricFlow.TryCreate(ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(number / 3600d), out var flow)
                    ? flow
                    : DependencyProperty.UnsetValue;
        }
    }
}
