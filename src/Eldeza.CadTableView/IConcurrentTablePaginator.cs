using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Splits a table render structure into the pages a placed table is drawn on.
/// </summary>
internal interface IConcurrentTablePaginator
{
    /// <summary>
    /// The whole structure as a single page, with no height limit.
    /// </summary>
    ConstantList<TablePage> OnePage(TableRenderStructure structure);

    /// <summary>
    /// Pages of the structure within the pagination's heights and the slots of the other pages, measured by the
    /// drawn row heights of each section.
    /// </summary>
    ConstantList<TablePage> Paginate(TableRenderStructure structure, PlacedTablePagination pagination, ConstantList<TablePageSlot> otherPageSlots, ConstantList<ConstantList<Distance>> drawnRowHeights);
}
