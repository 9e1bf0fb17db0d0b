/*
 * Converts a Meter value to an IFC length measure for either schema.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcLengthMeasure = Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure;
using IfcLengthMeasureV4 = Xbim.Ifc4.MeasureResource.IfcLengthMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class MeterToIfcLengthConverter : ToIfcValueConverter<Meter, IfcLengthMeasureV4, IfcLengthMeasure>
{
    /// <summary>
    /// The number written is in millimeters, so 4 m becomes 4000, the same scaling as the Distance
    /// and Length converters.
    /// </summary>
    protected override IfcLengthMeasureV4 ToIfc4(Meter value) => new(ValueObjectsAccess.Meter.ValueInMillimeter(value));

    protected override IfcLengthMeasure ToIfc2X3(Meter value) => new(ValueObjectsAccess.Meter.ValueInMillimeter(value));
}
