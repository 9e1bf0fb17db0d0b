/*
 * Marks CAD view entities as needing a redraw, inside an action run by the concurrent CAD context
 * executor. The entity list is read only when that action runs. Each entry is opened for write as
 * a SpaceRigidViewEntity. Entries whose data changed get their CAD parts invalidated. Other
 * entries are only marked as graphically modified. One scene graphics reset follows if any data
 * changed, then the caller's manual update runs last.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class EntityUpdater : IEntityUpdater
    {
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        private readonly IResettableSceneGraphicsController _resettableSceneGraphicsController;

        public EntityUpdater(IConcurrentCadContextExecutor contextExecutor, IResettableSceneGraphicsController resettableSceneGraphicsController)
        {
            Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            Guard.ThrowIf.Argument.IsNull(resettableSceneGraphicsController, nameof(resettableSceneGraphicsController));

            _contextExecutor = contextExecutor;
            _resettableSceneGraphicsController = resettableSceneGraphicsController;
        }

        /// <summary>
        /// The cancellation token is passed to the executor together with the action. The method
        /// returns whatever way the executor handles the action.
        /// </summary>
        public void ExecuteViewUpdate(Func<ConstantList<ObjectIdForUpdate>> entityIdsProvider, 
            Action manuallyUpdateObjects, CancellationToken cancellationToken, Action<InstanceId> onItemProcessed)
        {
            Guard.ThrowIf.Argument.IsNull(manuallyUpdateObjects, nameof(manuallyUpdateObjects));
            Guard.ThrowIf.Argument.IsNull(entityIdsProvider, nameof(entityIdsProvider));
            Guard.ThrowIf.Argument.IsNull(onItemProcessed, nameof(onItemProcessed));
            
            _contextExecutor.Execute(ProvideAction(entityIdsProvider, manuallyUpdateObjects, onItemProcessed),
                cancellationToken);
        }

        private CadEnvironmentAction ProvideAction(Func<ConstantList<ObjectIdForUpdate>> entityIdsProvider,
            Action manuallyUpdateObjects,
            Action<InstanceId> onItemProcessed)
        {
            return new CadEnvironmentAction(environment =>
            {
                // The provider is called inside the action, so the ids reflect the state when the
                // executor runs it, not when ExecuteViewUpdate was called.
                var entityIds = entityIdsProvider.Invoke();

                if (entityIds.IsEmpty)
                {
                    // On an empty list the action returns early: manuallyUpdateObjects is not
                    // called and no scene reset happens.
                    return;
                }

                var anyDataUpdated = false;

                foreach (var objectId in entityIds)
                {
                    if(!environment.OpenCadObjectService.TryOpen(objectId.ObjectId, OpenMode.ForWrite,
                           out SpaceRigidViewEntity viewEntity))
                    {
                        // Every entry reports once, even when it can't be opened, so callers can
                        // count progress. For example, with three ids where one fails to open,
                        // there are three calls, one of them with InstanceId.Empty.
                        onItemProcessed(InstanceId.Empty);
                        continue;
                    }

                    // The instance id is read right after opening, before the cookie scope, and is
                    // reported only after that scope ends.
                    var id = viewEntity.PersistInstanceId;

                    using (var cookie = viewEntity.ToCookie())
                    {
                        if (objectId.DataUpdated)
                        {
                            anyDataUpdated = true;
                            viewEntity.InvalidateCadParts(environment);
                            viewEntity.DataModified();
                        }
                        else
                        {
                            viewEntity.RecordGraphicsModified(true);
                        }
                    }
                    
                    onItemProcessed(id);
                }

                if (anyDataUpdated)
                {
                    // The reset runs once after the loop, not once per entity, however many
                    // entries had data changes.
                    _resettableSceneGraphicsController.Reset();
                }

                manuallyUpdateObjects();
            });
        }
    }
}
