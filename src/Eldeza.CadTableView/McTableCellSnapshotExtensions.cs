/*
 * Builds a full TableCellStyle from a CAD cell snapshot. The text style, height and alignments go
 * through the constructor, and each optional property passes through a small helper. Millimetre
 * lengths become metre distances, degrees become radians, and null inputs stay null. A text height
 * that Distance rejects throws, while indents and factors that fail validation become null instead
 * of failing the whole style.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

internal static class McTableCellSnapshotExtensions
{
    public static TableCellStyle ToTableCellStyle(this McTableCellSnapshot cell)
    {
        Guard.ThrowIf.Argument.IsNull(cell);
        var style = new TableCellStyle(cell.TextStyle, ConvertTextHeight(cell.TextHeight), cell.HorizontalAlignment.ToTableAlignment(), cell.VerticalAlignment.ToTableAlignment())
        {
            HorizontalFit = cell.HorizontalFit.ToTableFit(),
            VerticalFit = cell.VerticalFit.ToTableFit(),
            TextColor = cell.TextColor.ToTableColor(),
        };
        // Fill color is nullable on the snapshot, so a missing fill stays null, while a ByBlock
        // text or fill color also converts to null.
        style.FillColor = cell.FillColor?.ToTableColor();
        style.LeftBorder = ConvertBorder(cell.Left);
        style.TopBorder = ConvertBorder(cell.Top);
        style.RightBorder = ConvertBorder(cell.Right);
        style.BottomBorder = ConvertBorder(cell.Bottom);
        style.TextWidthFactor = ConvertFactor(cell.TextScale);
        style.TextIndent = ConvertIndent(cell.TextIndent);
        style.TextVerticalIndent = ConvertIndent(cell.TextVerticalIndent);
        style.LineSpacingFactor = ConvertFactor(cell.LineSpacing);
        style.TextWeight = ConvertWeight(cell.TextWeight);
        style.TextAngle = ConvertAngle(cell.TextAngle);
        style.TextOblique = ConvertAngle(cell.TextOblique);
        style.TextEffects = cell.Effects?.ToTableTextEffects();
        style.Wipeout = cell.Wipeout;
        style.PlaceBelow = cell.PlaceBelow;
        style.Enabled = cell.Enabled;
        style.ValueFormat = ConvertValueFormat(cell.ValueFormat);
        return style;
    }

    private static Distance ConvertTextHeight(double textHeight)
    {
        // Text height is required. For example, 2.5 mm becomes 0.0025 m before CreateOrThrow
        // validates it.
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(textHeight));
    }

    private static TableCellBorder ConvertBorder(McTableCellBorder border)
    {
        // A border object is produced for every side. Only its weight and color may be null.
        return new TableCellBorder(ConvertWeight(border.Weight), border.Color?.ToTableColor());
    }

    private static TableLineWeight? ConvertWeight(int? code)
    {
        if (code is not { } value)
        {
            return null;
        }

        return TableLineWeightFromCadConverter.Convert(value);
    }

    private static PositiveScalar? ConvertFactor(double? factor)
    {
        if (factor is not { } value)
        {
            return null;
        }

        // A factor that PositiveScalar does not accept is treated as unset rather than raising an
        // error.
        if (!ValueObjectsAccess.PositiveScalar.TryCreate(value, out var scalar))
        {
            return null;
        }

        return scalar;
    }

    private static Distance? ConvertIndent(double? indent)
    {
        if (indent is not { } value)
        {
            return null;
        }

        if (!Distance.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(value), out var distance))
        {
            return null;
        }

        return distance;
    }

    private static Angle? ConvertAngle(double? angle)
    {
        if (angle is not { } value)
        {
            return null;
        }

        // Angles get no range check here. For example, 90 degrees becomes about 1.5708 radians.
        return new Angle(ValueObjectsAccess.Radian.FromDegree(value));
    }

    private static TableCellValueFormat? ConvertValueFormat(McTableCellValueFormat valueFormat)
    {
        // A snapshot without a value format yields a null format, not a default one.
        if (valueFormat is null)
        {
            return null;
        }

        return new TableCellValueFormat(valueFormat.Type.ToTableCellValueType(), valueFormat.Precision.ToTableCellValuePrecision(), valueFormat.ShowTrailingZeros);
    }
}
