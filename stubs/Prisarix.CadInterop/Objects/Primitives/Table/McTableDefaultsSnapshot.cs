// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the defaults of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// What a cell takes when it sets nothing of its own; the text height in millimetres.
    /// </summary>
    public sealed record McTableDefaultsSnapshot(
        bool RowsTopToBottom,
        McTableHorizontalAlignment HorizontalAlignment,
        McTableVerticalAlignment VerticalAlignment,
        McTableHorizontalFit HorizontalFit,
        McTableVerticalFit VerticalFit,
        string? TextStyle,
        double TextHeight,
        Color TextColor,
        McTablePageMode PageMode,
        int PageRowCount,
        double PageHeight,
        string DecimalSeparators);
}
