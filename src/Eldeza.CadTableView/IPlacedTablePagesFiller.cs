using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadTableView;

/// <summary>
/// Fills a block table record with the tables of a placed table's pages.
/// </summary>
internal interface IPlacedTablePagesFiller
{
    /// <summary>
    /// Draws the pages of the structure into the block table record and returns them.
    /// </summary>
    ConstantList<PlacedTablePage> Fill(CadController cadController, ObjectId blockTableRecordId, TableRenderStructure structure, TablePaging paging);
}
