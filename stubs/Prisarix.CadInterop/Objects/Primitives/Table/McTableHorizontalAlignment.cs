// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a table cell's horizontal alignment.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// Where a cell's text stands across the cell.
    /// </summary>
    public enum McTableHorizontalAlignment
    {
        Left,
        Center,
        Right,
    }
}
