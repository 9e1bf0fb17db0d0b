/*
 * Converts an optional model color to a CAD color. Null becomes a ByLayer color with zero
 * components; otherwise only the first item of ToCadColor's result is kept.
 */
using CommonValueObjects = Eldeza.CommonValueObjects;
using Eldeza.CadViewEntities.DrawReplacement;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

internal static class TableColorToCadConverter
{
    public static Color Convert(CommonValueObjects.Color? color)
        => color is null
            ? new Color(0, 0, 0, ColorMode.ByLayer)
            : color.ToCadColor().Item1;
}
