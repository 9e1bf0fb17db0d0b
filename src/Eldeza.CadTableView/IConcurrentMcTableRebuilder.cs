/*
 * Declares one rebuild operation on a CAD table, taking table snapshots, a database cookie, a
 * render structure and text-style naming, and returning nothing.
 */
using Eldeza.CadPlatform.Services;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
namespace Eldeza.CadTableView;
public interface IConcurrentMcTableRebuilder
{
    void Rebuild(McTableSnapshots snapshots, CadDatabaseCookie database, IMcTable table, TableRenderStructure structure, TableTextStyleNaming textStyleNaming);
}
