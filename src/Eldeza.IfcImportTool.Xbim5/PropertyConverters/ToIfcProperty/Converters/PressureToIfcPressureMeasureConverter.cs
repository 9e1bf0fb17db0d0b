/*
 * Converts a Pressure value object to an IFC pressure measure for either schema by reading its
 * pascal component.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcPressureMeasure = Xbim.Ifc2x3.MeasureResource.IfcPressureMeasure;
using IfcPressureMeasureV4 = Xbim.Ifc4.MeasureResource.IfcPressureMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class PressureToIfcPressureMeasureConverter : ToIfcValueConverter<Prisarix.Common.ValueObjects.Common.Pressure, IfcPressureMeasureV4, IfcPressureMeasure>
{
    protected override IfcPressureMeasureV4 ToIfc4(Prisarix.Common.ValueObjects.Common.Pressure value)
    {
        // The number stays in pascals, so 101325 Pa is written as 101325; unlike the length
        // converters, nothing is scaled to another unit.
        return new IfcPressureMeasureV4(ValueObjectsAccess.Pascal.ValueInPascal(value.Pascal));
    }

    protected override IfcPressureMeasure ToIfc2X3(Prisarix.Common.ValueObjects.Common.Pressure value)
    {
        return new IfcPressureMeasure(ValueObjectsAccess.Pascal.ValueInPascal(value.Pascal));
    }
}
