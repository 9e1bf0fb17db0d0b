/*
 * Resynchronises VCS cache data in response to two event kinds. A VCS change triggers the VCS data
 * controller, and a change to the local-changes list triggers the local-changes controller.
 * Neither handler reads its event pack, so every raise causes a full resync of its own data.
 */
using System.Threading.Tasks;
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentVCSDataCacheUpdater :
        IConcurrentEventSubscriber<object, VCSChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<object, LocalChangesListChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentVCSDataController _vcsDataController;
        private readonly IConcurrentVCSLocalChangesDataController _vcsLocalChangesDataController;

        public ConcurrentVCSDataCacheUpdater(IConcurrentVCSDataController vcsDataController,
            IConcurrentVCSLocalChangesDataController vcsLocalChangesDataController)
        {
            Argument.IsNull(vcsDataController, nameof(vcsDataController));
            Argument.IsNull(vcsLocalChangesDataController, nameof(vcsLocalChangesDataController));

            _vcsDataController = vcsDataController;
            _vcsLocalChangesDataController = vcsLocalChangesDataController;
        }

        /// <summary>
        /// The resync runs synchronously before the already-completed task is returned, so awaiting
        /// it adds no further work.
        /// </summary>
        public Task OnRaise(EventPack<VCSChangedEventArgs> pack)
        {
            _vcsDataController.SynchronizeData();
            return Task.CompletedTask;
        }

        /// <summary>
        /// This is the same pattern for local-changes events, and it calls only the local-changes
        /// controller.
        /// </summary>
        public Task OnRaise(EventPack<LocalChangesListChangedEventArgs> pack)
        {
            _vcsLocalChangesDataController.SynchronizeData();
            return Task.CompletedTask;
        }
    }
}
