/*
 * Receives batched selection-set change events and asks the description holder to start monitoring
 * the newest selection. Events arrive as a pack, published by timer and handled on any thread, and
 * only the last event's instance ids are used. Each id becomes its own single-element selection
 * tuple. The constructor subscribes to the holder's ObjectDescriptionChanged, so every description
 * the holder later publishes is assigned to the property grid view model.
 */
#region Usings

using System.Linq;
using System.Threading.Tasks;
using Eldeza.AsyncEx;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.StructLinq;

#endregion

namespace Eldeza.ModelsRepository.PropertyPage
{
    [InstancePerMatchingLifetimeScope(typeof (IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertyPageSelectedObjectHolder :
        IConcurrentEventSubscriber<object, SelectionSetChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentPropertyPageObjectDescriptionHolder _propertyPageObjectDescriptionHolder;
        /// <summary>
        /// An AsyncLock is used because the guarded section awaits; overlapping packs hand their
        /// tuple sets to the holder one after another instead of interleaving.
        /// </summary>
        private readonly AsyncLock _syncRoot = new();

        public ConcurrentPropertyPageSelectedObjectHolder(
            IConcurrentPropertyPageObjectDescriptionHolder propertyPageObjectDescriptionHolder,
            IConcurrentProjectPropertyGridViewModel propertyGridViewModel)
        {
            Guard.ThrowIf.Argument.IsNull(propertyGridViewModel);
            Guard.ThrowIf.Argument.IsNull(propertyPageObjectDescriptionHolder);

            _propertyPageObjectDescriptionHolder = propertyPageObjectDescriptionHolder;
            // A null event args sets the grid's description to null rather than throwing.
            _propertyPageObjectDescriptionHolder.ObjectDescriptionChanged += (_, eventArgs) =>
                propertyGridViewModel.ObjectDescription = eventArgs?.ObjectDescription;
        }

        public async Task OnRaise(EventPack<SelectionSetChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);
            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                // Earlier events in the pack are superseded: a pack holding selections {A} then
                // {A, B} yields tuples for A and B only.
                var selectedObjects = pack.Last().EventArgs.InstanceIds;
                // Each instance id becomes a separate tuple wrapping a one-element constant set,
                // so three selected ids give three tuples.
                var selectionSetTuples = selectedObjects
                    .Select(id => new SelectionSetTuple(ConstantSet.Create(id)))
                    .ToList()
                    .ToHashSet();
                await _propertyPageObjectDescriptionHolder.CreateNewObjectDescriptionAsync(selectionSetTuples)
                    .ConfigureAwait(false);
            }
        }
    }
}
