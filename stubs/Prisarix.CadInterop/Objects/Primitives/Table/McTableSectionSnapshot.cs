// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a section of a table entity.
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A section: its kind, rows, cells (each with its row and column) and merged cell ranges.
    /// </summary>
    public sealed record McTableSectionSnapshot(McTableSectionType Type, IReadOnlyList<McTableRowSnapshot> Rows, IReadOnlyList<McTableCellSnapshot> Cells, IReadOnlyList<McTableCellRange> MergedRegions);
}
