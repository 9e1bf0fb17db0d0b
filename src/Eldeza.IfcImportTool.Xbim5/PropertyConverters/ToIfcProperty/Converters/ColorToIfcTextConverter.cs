/*
 * Writes a Color as IFC text for either schema; both overrides reject a null color and hand the
 * formatting to ColorToStringConverter, so the two outputs match.
 */
using Eldeza.CommonValueObjects;
using Eldeza.IfcImportTool.Xbim5.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class ColorToIfcTextConverter : ToIfcValueConverter<Color, IfcTextV4, IfcText>
{
    protected override IfcTextV4 ToIfc4(Color value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcTextV4(ColorToStringConverter.Convert(value));
    }

    protected override IfcText ToIfc2X3(Color value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcText(ColorToStringConverter.Convert(value));
    }
}

/// <summary>
/// Shared formatter that the speed-and-color pair converter also uses; the channels go to the
/// resource format in red, green, blue, alpha order, so editing that format changes every color
/// text written.
/// </summary>
internal static class ColorToStringConverter
{
    public static string Convert(Color color)
    {
        ThrowIf.Argument.IsNull(color, nameof(color));

        return Strings.ColorStringRepresentation(color.Red, color.Green, color.Blue, color.Alpha);
    }
}
