/*
 * Writes a Weight into an IFC4 or an IFC2x3 mass measure. Both store the number that ValueInGram
 * gives for the weight's Kilogram member. That mirrors the IFC-to-Kilogram converter, which reads
 * through FromGram.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xbim.Ifc2x3.MeasureResource;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;
using IfcMeasureResource2X3 = Xbim.Ifc2x3.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class WeightToIfcMassConverter :
    ToIfcValueConverter<Weight, IfcMeasureResource4.IfcMassMeasure, IfcMeasureResource2X3.IfcMassMeasure>
{
    protected override IfcMeasureResource4.IfcMassMeasure ToIfc4(Weight value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        return new IfcMeasureResource4.IfcMassMeasure(value.Kilogram.ValueInGram());
    }

    protected override IfcMeasureResource2X3.IfcMassMeasure ToIfc2X3(Weight value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // The unqualified IfcMassMeasure resolves to the IFC2x3 type through the
        // Xbim.Ifc2x3.MeasureResource using directive.
        return new IfcMassMeasure(value.Kilogram.ValueInGram());
    }
}
