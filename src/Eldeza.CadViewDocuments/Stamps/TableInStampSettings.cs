using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// The placement settings of a document table on its drawing sheet: the offset of its
/// origin from the upper-left corner of the stamp's inner frame, the bottom gap, the
/// flow of the pages and the gap between them. Carried by the cut requests.
/// </summary>
public sealed record TableInStampSettings(
    Distance OffsetX, Distance OffsetY, Distance BottomGap, TablePagesFlow PagesFlow, Distance PagesGap)
{
    /// <summary>
    /// Creates settings by <paramref name="table"/>'s values.
    /// </summary>
    public static TableInStampSettings Of(ITableInStamp table)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));

        return new TableInStampSettings(table.OffsetX, table.OffsetY, table.BottomGap, table.PagesFlow, table.PagesGap);
    }

    /// <summary>
    /// Gets the origin of the table offset from <paramref name="innerFrameTopLeft"/>,
    /// the upper-left corner of the stamp's inner frame.
    /// </summary>
    public Position3D TableOriginAt(Position3D innerFrameTopLeft)
        => new(innerFrameTopLeft.X + OffsetX.Meter, innerFrameTopLeft.Y - OffsetY.Meter, Meter.Zero);
}
