/*
 * Derives a stable CAD style name from a text style's properties. Every property is formatted with
 * the invariant culture and joined with newlines in a fixed order. The result is hashed with
 * SHA-256, and the first bytes of the hash are appended as hex to a fixed prefix, so equal styles
 * get the same name.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadTableView;

internal static class TableTextStyleNameGenerator
{
    private const string NamePrefix = "EldezaTableTextStyle_";

    /// <summary>
    /// 8 bytes become 16 uppercase hex characters after the prefix.
    /// </summary>
    private const int HashBytesInName = 8;

    private const char FieldSeparator = '\n';

    public static string Generate(TableTemplateTextStyle textStyle)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(BuildHashInput(textStyle)));
        return NamePrefix + Convert.ToHexString(hash, 0, HashBytesInName);
    }

    private static string BuildHashInput(TableTemplateTextStyle textStyle)
    {
        // The field order and the separator are part of the hash input, so reordering or adding
        // fields changes every generated name. string.Join writes a null string field as empty, so
        // null and empty font names produce the same name.
        return string.Join(FieldSeparator,
        [
            textStyle.FontFileName,
            ToInvariantString(ValueObjectsAccess.Meter.ValueInMeter(textStyle.Height.Meter)),
            ToInvariantString(textStyle.Bold),
            ToInvariantString(textStyle.Italic),
            textStyle.TrueTypeFontName,
            ToInvariantString(textStyle.Charset),
            ToInvariantString((int)textStyle.FontPitch),
            ToInvariantString((int)textStyle.FontFamily),
            ToInvariantString(ValueObjectsAccess.Radian.ValueInRadian(textStyle.ObliquingAngle.Radian)),
            textStyle.BigFontFileName,
            ToInvariantString((double)textStyle.XScale)
        ]);
    }

    /// <summary>
    /// Invariant formatting keeps the hash input, and hence the name, independent of the current
    /// thread culture.
    /// </summary>
    private static string ToInvariantString(IConvertible value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
