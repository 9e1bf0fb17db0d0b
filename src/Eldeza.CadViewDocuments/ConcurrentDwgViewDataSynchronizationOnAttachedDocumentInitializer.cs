/*
 * Connects view data synchronization to the attach lifecycle: when a database is attached, the
 * scene update controller from its document reference is registered with the synchronizer for that
 * view; before detach, the view is removed from all objects and its controller is unregistered.
 */
using Eldeza.CadViewDocuments.Synchronization;

namespace Eldeza.CadViewDocuments
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Prisarix.CadInterop.Objects.Primitives;
    using CadPlatform;
    using ModelsRepository.DataProvider;
    using Prisarix.Common.Guard;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer :
        IConcurrentDatabaseAttachReactor,
        IConcurrentDatabaseDetachReactor
    {
        private readonly IConcurrentDwgViewDataSynchronizer _dwgViewDataSynchronizer;

        public ConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer(IConcurrentDwgViewDataSynchronizer dwgViewDataSynchronizer)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewDataSynchronizer, nameof(dwgViewDataSynchronizer));

            _dwgViewDataSynchronizer = dwgViewDataSynchronizer;
        }

        public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
        {
            _dwgViewDataSynchronizer.AddSceneUpdateController(documentReference.ViewId, documentReference.SceneUpdateController);
        }

        public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
        {
            // The view is cleared from all objects before its controller is removed, the reverse
            // of attach, where only the controller is added.
            _dwgViewDataSynchronizer.RemoveViewForAllObjects(viewId);
            _dwgViewDataSynchronizer.RemoveSceneUpdateController(viewId);
        }
    }
}
