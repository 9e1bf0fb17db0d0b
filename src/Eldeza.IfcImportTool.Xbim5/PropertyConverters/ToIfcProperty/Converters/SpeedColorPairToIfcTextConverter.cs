/*
 * Writes a speed-and-color pair as one IFC text for either schema; both overrides reject a null
 * pair and build the same string through ToText.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class SpeedColorPairToIfcTextConverter : ToIfcValueConverter<SpeedColorPair, IfcTextV4, IfcText>
{
    protected override IfcTextV4 ToIfc4(SpeedColorPair value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcTextV4(ToText(value));
    }

    protected override IfcText ToIfc2X3(SpeedColorPair value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcText(ToText(value));
    }

    /// <summary>
    /// Joins the speed text and the color text with " : ". A 2 m/s speed gives the number, a space
    /// and the unit, then the separator, then the color resource format, so a change to either
    /// helper changes this text too.
    /// </summary>
    private static string ToText(SpeedColorPair value)
    {
        string speed = MetersPerSecondToStringConverter.Convert(value.Speed.MeterPerSecond);
        string color = ColorToStringConverter.Convert(value.Color);
        return speed + " : " + color;
    }
}
