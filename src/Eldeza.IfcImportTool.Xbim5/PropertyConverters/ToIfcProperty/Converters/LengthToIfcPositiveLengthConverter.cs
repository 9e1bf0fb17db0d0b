/*
 * Converts a Length value object to an IFC positive length measure for either schema; a null
 * Length is rejected, and the meter component is written as millimeters.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcPositiveLengthMeasure = Xbim.Ifc2x3.MeasureResource.IfcPositiveLengthMeasure;
using IfcPositiveLengthMeasureV4 = Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class LengthToIfcPositiveLengthConverter : ToIfcValueConverter<Prisarix.Common.ValueObjects.Common.Length, IfcPositiveLengthMeasureV4, IfcPositiveLengthMeasure>
{
    protected override IfcPositiveLengthMeasureV4 ToIfc4(Prisarix.Common.ValueObjects.Common.Length value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        // A length of 0.3 m becomes 300; no sign check is made here, so zero or a negative value
        // goes to the measure constructor as is.
        return new IfcPositiveLengthMeasureV4(ValueObjectsAccess.Meter.ValueInMillimeter(value.Meter));
    }

    protected override IfcPositiveLengthMeasure ToIfc2X3(Prisarix.Common.ValueObjects.Common.Length value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcPositiveLengthMeasure(ValueObjectsAccess.Meter.ValueInMillimeter(value.Meter));
    }
}
