/*
 * Writes a speed-and-pressure pair as one IFC text for either schema; both overrides reject a null
 * pair and share ToText.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class SpeedPressurePairToIfcTextConverter : ToIfcValueConverter<SpeedPressurePair, IfcTextV4, IfcText>
{
    protected override IfcTextV4 ToIfc4(SpeedPressurePair value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcTextV4(ToText(value));
    }

    protected override IfcText ToIfc2X3(SpeedPressurePair value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcText(ToText(value));
    }

    /// <summary>
    /// Joins the speed text and the pressure text with " : ". Each part is a number in meters per
    /// second or pascals followed by its unit text, so a pair of 2 m/s and 50 Pa reads as speed,
    /// separator, pressure.
    /// </summary>
    private static string ToText(SpeedPressurePair value)
    {
        string speed = MetersPerSecondToStringConverter.Convert(value.Speed.MeterPerSecond);
        string pressure = PascalToStringConverter.Convert(value.Pressure.Pascal);
        return speed + " : " + pressure;
    }
}
