/*
 * Converts a CAD color into the table color model. ByColor becomes an sRGB value built from its
 * red, green and blue parts, ByBlock becomes null, and any other mode throws.
 */
using Color = Eldeza.CommonValueObjects.Color;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

internal static class GateColorExtensions
{
    public static Color? ToTableColor(this Prisarix.CadInterop.Objects.Primitives.Color color)
    {
        Color? result = color.ColorMode switch
        {
            ColorMode.ByColor => Color.FromSRgb(color.Red, color.Green, color.Blue),
            ColorMode.ByBlock => null,
            _ => throw new ArgumentOutOfRangeException(nameof(color), color.ColorMode, null),
        };

        return result;
    }
}
