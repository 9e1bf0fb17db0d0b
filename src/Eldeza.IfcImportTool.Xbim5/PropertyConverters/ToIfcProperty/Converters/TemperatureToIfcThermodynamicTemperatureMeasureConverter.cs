/*
 * Writes a Temperature into an IFC4 or an IFC2x3 thermodynamic temperature measure. Both paths
 * store the number that ValueInCelsius gives for the value's Kelvin member. That matches the
 * FromCelsius read in the reverse converter, so a value read in and written back keeps the same
 * number.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xbim.Ifc2x3.MeasureResource;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;
using IfcMeasureResource2X3 = Xbim.Ifc2x3.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class TemperatureToIfcThermodynamicTemperatureMeasureConverter :
    ToIfcValueConverter<Temperature, IfcMeasureResource4.IfcThermodynamicTemperatureMeasure,
        IfcMeasureResource2X3.IfcThermodynamicTemperatureMeasure>
{
    protected override IfcMeasureResource4.IfcThermodynamicTemperatureMeasure ToIfc4(Temperature value)
    {
        return new IfcMeasureResource4.IfcThermodynamicTemperatureMeasure(value.Kelvin.ValueInCelsius());
    }

    protected override IfcMeasureResource2X3.IfcThermodynamicTemperatureMeasure
        ToIfc2X3(Temperature value)
    {
        // The unqualified type name resolves to the IFC2x3 measure through the
        // Xbim.Ifc2x3.MeasureResource using directive.
        return new IfcThermodynamicTemperatureMeasure(value.Kelvin.ValueInCelsius());
    }
}
