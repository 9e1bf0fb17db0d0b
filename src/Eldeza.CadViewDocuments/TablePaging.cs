/*
 * Chooses how a placed table is split into pages for a given table width. Flow paging returns one
 * fixed pagination and no further page slots, whatever the width. Stamp-frame paging gets both the
 * pagination and the later page slots from StampPageTableHeights, using the frame and the width.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.CadViewDocuments.Stamps;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using StampPageTableHeights = Eldeza.CadViewDocuments.Stamps.StampPageTableHeights;

namespace Eldeza.CadViewDocuments;
public abstract record TablePaging {
    public abstract PlacedTablePagination PaginationFor(Distance tableWidth);
    public abstract ConstantList<TablePageSlot> OtherPageSlotsFor(Distance tableWidth);
    /// <summary>
    /// The private constructor means only the nested records can derive, so callers get instances
    /// only through the static factories.
    /// </summary>
    private TablePaging() { }
    public static TablePaging Flow(PlacedTablePagination pagination) => new FlowPaging(pagination);
    /// <summary>
    /// Первый лист таблицы используется форматки опции TableFrame
    /// </summary>
    public static TablePaging StampFrame(StampPageTableFrame frame) {
        Guard.ThrowIf.Argument.IsNull(frame);
        return new StampFramePaging(frame);
    }
    /// <summary>
    /// This is one shared instance, and it ignores the table width.
    /// </summary>
    public static TablePaging NotSplit { get; } = new FlowPaging(PlacedTablePagination.NotSplit);
    private sealed record FlowPaging(PlacedTablePagination Pagination) : TablePaging {
        public override PlacedTablePagination PaginationFor(Distance tableWidth) => Pagination;
        /// <summary>
        /// Flow paging never adds page slots beyond its pagination.
        /// </summary>
        public override ConstantList<TablePageSlot> OtherPageSlotsFor(Distance tableWidth) => ConstantList<TablePageSlot>.Empty;
    }
    private sealed record StampFramePaging(StampPageTableFrame Frame) : TablePaging {
        public override PlacedTablePagination PaginationFor(Distance tableWidth) 
            => StampPageTableHeights.Pagination(Frame, tableWidth);
        public override ConstantList<TablePageSlot> OtherPageSlotsFor(Distance tableWidth)
            => StampPageTableHeights.OtherPageSlots(Frame, tableWidth);
    }
}
