// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a range of cells of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// Cells from the left to the right column and the top to the bottom row.
    /// </summary>
    public readonly record struct McTableCellRange(int Left, int Top, int Right, int Bottom);
}
