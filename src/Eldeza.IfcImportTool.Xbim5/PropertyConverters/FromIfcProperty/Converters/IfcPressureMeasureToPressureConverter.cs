/*
 * Turns an IFC pressure measure, scaled by any unit factor, into a Pressure via FromPascal. If
 * Pressure.TryCreate rejects the number, Pressure.Default is returned; a missing value gives the
 * same default.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcPressureMeasureToPressureConverter :
    FromRealMeasureIfcValueConverter<IfcMeasureResource4.IfcPressureMeasure, Pressure>
{
    protected override Pressure DefaultValue => Pressure.Default;

    protected override Pressure CreateProperty(double propertyValue)
    {
        if (Pressure.TryCreate(propertyValue.FromPascal(), out var pressure))
        {
            return pressure;
        }

        return DefaultValue;
    }
}
