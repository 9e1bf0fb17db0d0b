/*
 * When view documents are about to be removed, passes each of their view ids to the table view
 * manager's RemoveTableView. A null collection is rejected before any id is handled.
 */
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.CadSpecificationPaletteSet;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewRemovingReactor : IViewRemovingReactor
{
    private readonly IConcurrentTableViewManager _tableViewManager;

    public TableViewRemovingReactor(IConcurrentTableViewManager tableViewManager)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewManager, nameof(tableViewManager));

        _tableViewManager = tableViewManager;
    }

    public void DocumentsRemoving(IReadOnlyCollection<ViewId> viewIds)
    {
        Guard.ThrowIf.Argument.IsNull(viewIds, nameof(viewIds));

        // Each id is forwarded unfiltered and in enumeration order. An empty collection makes no
        // calls.
        foreach (ViewId viewId in viewIds)
        {
            _tableViewManager.RemoveTableView(viewId);
        }
    }
}
