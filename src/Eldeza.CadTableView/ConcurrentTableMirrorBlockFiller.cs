/*
 * Checks the render structure and paging, then hands the mirror-block filling to a filler obtained
 * from the injected factory. The factory is called again on every Fill, so this application-scoped
 * instance keeps no filler of its own, and the filler's pages are returned unchanged.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Guard;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTableMirrorBlockFiller : IConcurrentTableMirrorBlockFiller
{
    private readonly IConcurrentPlacedTablePagesFillerFactory _fillerFactory;

    public ConcurrentTableMirrorBlockFiller(
        IConcurrentPlacedTablePagesFillerFactory fillerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(fillerFactory);

        _fillerFactory = fillerFactory;
    }

    public ConstantList<PlacedTablePage> Fill(
        CadController cadController,
        ObjectId blockTableRecordId,
        TableRenderStructure structure,
        TablePaging paging)
    {
        Guard.ThrowIf.Argument.IsNull(structure);
        Guard.ThrowIf.Argument.IsNull(paging);

        return _fillerFactory.Create().Fill(cadController, blockTableRecordId, structure, paging);
    }
}
