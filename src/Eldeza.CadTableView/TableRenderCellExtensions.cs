/*
 * Converts a render cell and its style into a CAD-level cell snapshot. ToCadCell reads the style
 * once and copies each property, handing borders, line weights, colors, distances, angles and
 * value formats to private helpers. Those helpers turn an unset value into null in the snapshot
 * instead of a default. Lengths go from meters to millimeters and angles from radians to degrees.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

using Color = CommonValueObjects.Color;

/// <summary>
/// Provides conversion utilities from table render cells to CAD-level cells.
/// </summary>
internal static class TableRenderCellExtensions
{
    /// <summary>
    /// An extension block, so ToCadCell is called as if it were an instance method on a
    /// TableRenderCell.
    /// </summary>
    extension(TableRenderCell cell)
    {
        /// <summary>
        /// Converts this render cell to a CAD-level snapshot at the specified position.
        /// </summary>
        /// <param name="row">The zero-based row index.</param>
        /// <param name="column">The zero-based column index.</param>
        /// <param name="textStyleNames">The text style names to use for style resolution.</param>
        /// <returns>A CAD-level cell snapshot.</returns>
        public McTableCellSnapshot ToCadCell(int row, int column, McTableTextStyleNames textStyleNames)
        {
            Guard.ThrowIf.Argument.IsNull(cell);
            // The text style names must be an initialized struct because the style's text style
            // name is resolved against them below.
            Guard.ThrowIf.Argument.IsStructNotInitialized(textStyleNames.IsValid, nameof(textStyleNames));

            TableCellStyle style = cell.Style;

            // Row and column are copied as given; nothing checks them against the cell's real
            // position in a section.
            return new McTableCellSnapshot(
                Row: row,
                Column: column,
                Text: cell.Text,
                HorizontalAlignment: style.HorizontalAlignment.ToCadAlignment(),
                VerticalAlignment: style.VerticalAlignment.ToCadAlignment(),
                HorizontalFit: style.HorizontalFit.ToCadFit(),
                VerticalFit: style.VerticalFit.ToCadFit(),
                TextStyleName: textStyleNames.GetNameOrDefault(style.TextStyleName),
                TextHeightInMillimeters: ValueObjectsAccess.Meter.ValueInMillimeter(style.TextHeight.Meter),
                TextColor: TableColorToCadConverter.Convert(style.TextColor),
                LeftBorder: ConvertBorder(style.LeftBorder),
                TopBorder: ConvertBorder(style.TopBorder),
                RightBorder: ConvertBorder(style.RightBorder),
                BottomBorder: ConvertBorder(style.BottomBorder),
                TextWidthFactor: style.TextWidthFactor,
                TextIndentInMillimeters: ConvertDistance(style.TextIndent),
                TextVerticalIndentInMillimeters: ConvertDistance(style.TextVerticalIndent),
                LineSpacingFactor: style.LineSpacingFactor,
                TextWeight: ConvertWeight(style.TextWeight),
                TextAngleInDegrees: ConvertAngle(style.TextAngle),
                TextObliqueAngleInDegrees: ConvertAngle(style.TextOblique),
                TextEffects: style.TextEffects?.ToCadTextEffects(),
                FillColor: ConvertColor(style.FillColor),
                Wipeout: style.Wipeout,
                PlaceBelow: style.PlaceBelow,
                Enabled: style.Enabled,
                ValueFormat: ConvertValueFormat(style.ValueFormat));
        }
    }

    /// <summary>
    /// A border's weight and color are converted separately, so either can be null in the CAD
    /// border while the other is set.
    /// </summary>
    private static McTableCellBorder ConvertBorder(TableCellBorder border)
    {
        return new McTableCellBorder(
            Weight: ConvertWeight(border.Weight),
            Color: ConvertColor(border.Color));
    }

    /// <summary>
    /// Returns null when no weight is set, so the snapshot carries no weight rather than a
    /// converted default.
    /// </summary>
    private static int? ConvertWeight(TableLineWeight? weight)
    {
        return weight is { } value
            ? TableLineWeightToCadConverter.Convert(value)
            : null;
    }

    /// <summary>
    /// Returns null when no format is set; otherwise the type and precision go through their CAD
    /// converters and the trailing-zeros flag is copied unchanged.
    /// </summary>
    private static McTableCellValueFormat? ConvertValueFormat(TableCellValueFormat? valueFormat)
    {
        return valueFormat is { } format
            ? new McTableCellValueFormat(
                Type: format.Type.ToCadValueType(),
                Precision: format.Precision.ToCadPrecision(),
                ShowTrailingZeros: format.ShowTrailingZeros)
            : null;
    }

    private static Prisarix.CadInterop.Objects.Primitives.Color? ConvertColor(Color? color)
    {
        return color is { } value
            ? TableColorToCadConverter.Convert(value)
            : null;
    }

    private static double? ConvertDistance(Distance? distance)
    {
        // For example, an indent of 0.0025 m becomes 2.5 mm.
        return distance is { } value
            ? ValueObjectsAccess.Meter.ValueInMillimeter(value.Meter)
            : null;
    }

    private static double? ConvertAngle(Angle? angle)
    {
        // For example, an angle of π/2 radians becomes 90 degrees.
        return angle is { } value
            ? ValueObjectsAccess.Radian.ValueInDegree(value.Radian)
            : null;
    }
}
