/*
 * Writes a volumetric flow and pressure pair as a single IFC text, for either IFC4 or IFC2x3. The
 * text is built by formatting the flow and the pressure with their own string converters and
 * joining them with " : ". Both schema paths share ToText, so they always produce identical text.
 */
using Eldeza.HVAC.ValueObjects;
using Xbim.Ifc4.MeasureResource;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;
using IfcMeasureResource2X3 = Xbim.Ifc2x3.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class VolumetricFlowPressurePairToIfcTextConverter :
    ToIfcValueConverter<VolumetricFlowPressurePair, IfcMeasureResource4.IfcText,
        IfcMeasureResource2X3.IfcText>
{
    protected override IfcMeasureResource4.IfcText ToIfc4(VolumetricFlowPressurePair value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // The unqualified IfcText resolves to the IFC4 type through the Xbim.Ifc4.MeasureResource
        // using directive.
        return new IfcText(ToText(value));
    }

    protected override IfcMeasureResource2X3.IfcText ToIfc2X3(VolumetricFlowPressurePair value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        return new IfcMeasureResource2X3.IfcText(ToText(value));
    }

    private static string ToText(VolumetricFlowPressurePair value)
    {
        var volumetricFlow = CubicMeterPerSecondToStringConverter.Convert(value.VolumetricFlow.CubicMeterPerSecond);
        var pressure = PascalToStringConverter.Convert(value.Pressure.Pascal);
        // The result is the flow text, a space, a colon, a space, then the pressure text.
        return $"{volumetricFlow} : {pressure}";
    }
}
