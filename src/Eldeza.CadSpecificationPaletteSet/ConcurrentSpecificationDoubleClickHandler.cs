/*
 * Reacts to clicks on project explorer items. For each clicked item whose view data is
 * specification data, it asks the specification manager to show the specification for that item's
 * id. It finishes all work synchronously.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentSpecificationDoubleClickHandler
    : IConcurrentEventSubscriber<ISpecificationViewData, ViewItemClickEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentSpecificationManager _specificationManager;

    public ConcurrentSpecificationDoubleClickHandler(IConcurrentSpecificationManager specificationManager)
    {
        Guard.ThrowIf.Argument.IsNull(specificationManager, nameof(specificationManager));

        _specificationManager = specificationManager;
    }

    public Task OnRaise(EventPack<ViewItemClickEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        // Every message in the pack is checked. Items whose view data has any other type are
        // skipped silently, so a pack with no specification items does nothing.
        foreach (EventMessage<ViewItemClickEventArgs> message in pack)
        {
            ViewItem viewItem = message.EventArgs.ViewItem;
            if (viewItem.ViewData is ISpecificationViewData)
            {
                _specificationManager.ShowSpecificationFor(viewItem.Id);
            }
        }

        // All work is done before returning, so an already completed task is returned.
        return Task.CompletedTask;
    }
}
