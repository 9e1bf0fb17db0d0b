using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadTableView;

/// <summary>
/// Draws a table render structure into the block table record that mirrors a placed table.
/// </summary>
public interface IConcurrentTableMirrorBlockFiller
{
    /// <summary>
    /// Fills the block table record with the pages of the structure and returns them.
    /// </summary>
    ConstantList<PlacedTablePage> Fill(CadController cadController, ObjectId blockTableRecordId, TableRenderStructure structure, TablePaging paging);
}
