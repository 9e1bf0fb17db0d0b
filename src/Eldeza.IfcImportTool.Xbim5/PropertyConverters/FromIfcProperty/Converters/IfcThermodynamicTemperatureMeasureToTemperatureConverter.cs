/*
 * Turns an IFC thermodynamic temperature measure, scaled by any unit factor, into a Temperature by
 * reading the number through FromCelsius. If Temperature.TryCreate rejects it, Temperature.Default
 * is returned rather than throwing.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcThermodynamicTemperatureMeasureToTemperatureConverter :
    FromRealMeasureIfcValueConverter<IfcMeasureResource4.IfcThermodynamicTemperatureMeasure, Temperature>
{
    protected override Temperature DefaultValue => Temperature.Default;

    protected override Temperature CreateProperty(double propertyValue)
    {
        if (Temperature.TryCreate(propertyValue.FromCelsius(), out var temperature))
        {
            return temperature;
        }

        return DefaultValue;
    }
}
