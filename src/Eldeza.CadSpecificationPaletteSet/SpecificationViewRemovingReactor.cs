/*
 * When view documents are about to be removed, passes each of their view ids to the specification
 * manager's RemoveSpecificationView. A null collection is rejected before any id is processed.
 */
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.CadSpecificationPaletteSet;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class SpecificationViewRemovingReactor : IViewRemovingReactor
{
    private readonly IConcurrentSpecificationManager _specificationManager;

    public SpecificationViewRemovingReactor(IConcurrentSpecificationManager specificationManager)
    {
        Guard.ThrowIf.Argument.IsNull(specificationManager, nameof(specificationManager));

        _specificationManager = specificationManager;
    }

    public void DocumentsRemoving(IReadOnlyCollection<ViewId> viewIds)
    {
        Guard.ThrowIf.Argument.IsNull(viewIds, nameof(viewIds));

        // Ids are forwarded one by one with no filtering, so an empty collection does nothing.
        foreach (ViewId viewId in viewIds)
        {
            _specificationManager.RemoveSpecificationView(viewId);
        }
    }
}
