// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a cell of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A cell: its place, text and style; lengths in millimetres, angles in degrees, null values not overridden.
    /// </summary>
    public sealed record McTableCellSnapshot(
        int Row,
        int Column,
        string Text,
        McTableHorizontalAlignment HorizontalAlignment,
        McTableVerticalAlignment VerticalAlignment,
        McTableHorizontalFit HorizontalFit,
        McTableVerticalFit VerticalFit,
        string? TextStyleName,
        double TextHeightInMillimeters,
        Color TextColor,
        McTableCellBorder LeftBorder,
        McTableCellBorder TopBorder,
        McTableCellBorder RightBorder,
        McTableCellBorder BottomBorder,
        double? TextWidthFactor,
        double? TextIndentInMillimeters,
        double? TextVerticalIndentInMillimeters,
        double? LineSpacingFactor,
        int? TextWeight,
        double? TextAngleInDegrees,
        double? TextObliqueAngleInDegrees,
        McTableTextEffects? TextEffects,
        Color? FillColor,
        bool? Wipeout,
        bool? PlaceBelow,
        bool? Enabled,
        McTableCellValueFormat? ValueFormat);
}
