/*
 * Builds a CAD text style snapshot from a template text style under a given name. Height goes from
 * metres to millimetres, the obliquing angle goes to radians, and XScale goes to double. Font
 * pitch and family are packed into a single integer.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadTableView;

internal static class TableTemplateTextStyleExtensions
{
    /// <summary>
    /// The final argument is the bitwise OR of pitch and family codes; for example, Variable with
    /// Swiss gives 2 | 32 = 34.
    /// </summary>
    public static McTableTextStyleSnapshot ToCadTextStyle(
        this TableTemplateTextStyle textStyle,
        string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return new McTableTextStyleSnapshot(
            name,
            textStyle.FontFileName,
            textStyle.BigFontFileName,
            ValueObjectsAccess.Meter.ValueInMillimeter(textStyle.Height.Meter),
            (double)textStyle.XScale,
            ValueObjectsAccess.Radian.ValueInRadian(textStyle.ObliquingAngle.Radian),
            textStyle.TrueTypeFontName,
            textStyle.Bold,
            textStyle.Italic,
            textStyle.Charset,
            ConvertPitch(textStyle.FontPitch) | ConvertFamily(textStyle.FontFamily));
    }

    /// <summary>
    /// Pitch codes use only the two lowest bits, 0 to 2, so they never overlap the family codes
    /// when ORed. An unmapped value throws.
    /// </summary>
    private static int ConvertPitch(TableFontPitch pitch)
    {
        return pitch switch
        {
            TableFontPitch.Default => 0,
            TableFontPitch.Fixed => 1,
            TableFontPitch.Variable => 2,
            _ => throw new ArgumentOutOfRangeException(nameof(pitch), pitch, null)
        };
    }

    /// <summary>
    /// Family codes are multiples of 16, which leaves the low bits free for the pitch. An unmapped
    /// value throws.
    /// </summary>
    private static int ConvertFamily(TableFontFamily family)
    {
        return family switch
        {
            TableFontFamily.DontCare => 0,
            TableFontFamily.Roman => 16,
            TableFontFamily.Swiss => 32,
            TableFontFamily.Modern => 48,
            TableFontFamily.Script => 64,
            TableFontFamily.Decorative => 80,
            _ => throw new ArgumentOutOfRangeException(nameof(family), family, null)
        };
    }
}
