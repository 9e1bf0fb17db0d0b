/*
 * Turns the model's color into the CAD pair of color and transparency: a by-layer color gets
 * by-layer mode and by-layer transparency, and any other color uses its alpha as transparency.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities.DrawReplacement;

public static class ColorExtensions
{
    public static (Color cadColor, Transparency transparency) ToCadColor(this Eldeza.CommonValueObjects.Color color)
    {
        Guard.ThrowIf.Argument.IsNull(color);

        ColorMode colorMode = color.IsByLayer ? ColorMode.ByLayer : ColorMode.ByColor;
        var cadColor = new Color(color.Red, color.Green, color.Blue, colorMode);
        Transparency transparency = color.IsByLayer ? Transparency.ByLayer() : new Transparency(color.Alpha);

        return (cadColor, transparency);
    }
}
