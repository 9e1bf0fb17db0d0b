/*
 * Turns an IFC length measure into a Meter via FromMeter, after the base class has multiplied it
 * by any unit factor; a missing value gives Meter.Zero.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcLengthToMeterConverter :
    FromRealMeasureIfcValueConverter<IfcLengthMeasure, Meter>
{
    protected override Meter DefaultValue => Meter.Zero;

    protected override Meter CreateProperty(double propertyValue) =>
        propertyValue.FromMeter();
}
