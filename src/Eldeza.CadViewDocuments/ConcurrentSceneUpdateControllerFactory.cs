/*
 * Builds the scene update controller for one view by chaining three factories. The first makes an
 * entity updater for the scene graphics controller. The second wraps that updater in an entity
 * queue updater, using the view id and the update options. The third makes the controller, handing
 * it the queue updater and the id provider. All three objects are created with the caller's
 * lifetime.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSceneUpdateControllerFactory : IFactory<ViewId, IResettableSceneGraphicsController,
        Func<IReadOnlyCollection<InstanceId>>, EntityUpdateOptions, IConcurrentSceneUpdateController>
    {
        /// <summary>
        /// The three factories are held as given and used one after another by Create.
        /// </summary>
        private readonly IFactory<IResettableSceneGraphicsController, IEntityUpdater> _entityUpdaterFactory;
        private readonly IFactory<ViewId, EntityUpdateOptions, ISceneGraphicsController, IEntityUpdater, IEntityQueueUpdater>
            _updaterFactory;

        private readonly IFactory<ViewId, ISceneGraphicsController, Func<IReadOnlyCollection<InstanceId>>, IEntityQueueUpdater,
            IConcurrentSceneUpdateController> _updateControllerFactory;

        public ConcurrentSceneUpdateControllerFactory(IFactory<IResettableSceneGraphicsController, IEntityUpdater> entityUpdaterFactory,
            IFactory<ViewId, EntityUpdateOptions, ISceneGraphicsController, IEntityUpdater, IEntityQueueUpdater> updaterFactory,
            IFactory<ViewId, ISceneGraphicsController, Func<IReadOnlyCollection<InstanceId>>, IEntityQueueUpdater,
                IConcurrentSceneUpdateController> updateControllerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(entityUpdaterFactory, nameof(entityUpdaterFactory));
            Guard.ThrowIf.Argument.IsNull(updaterFactory, nameof(updaterFactory));
            Guard.ThrowIf.Argument.IsNull(updateControllerFactory, nameof(updateControllerFactory));

            _entityUpdaterFactory = entityUpdaterFactory;
            _updaterFactory = updaterFactory;
            _updateControllerFactory = updateControllerFactory;
        }

        /// <summary>
        /// The order is fixed because each product is an input to the next step.
        /// entityUpdateOptions reaches only the queue updater, and the controller never sees it.
        /// </summary>
        public IConcurrentSceneUpdateController Create(ILifetime lifetime, ViewId viewId,
            IResettableSceneGraphicsController sceneGraphicsController, Func<IReadOnlyCollection<InstanceId>> idProvider,
            EntityUpdateOptions entityUpdateOptions)
        {
            Guard.ThrowIf.Argument.IsNull(entityUpdateOptions, nameof(entityUpdateOptions));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(sceneGraphicsController, nameof(sceneGraphicsController));
            Guard.ThrowIf.Argument.IsNull(idProvider, nameof(idProvider));

            // The same scene graphics controller goes to all three factories, so the entity
            // updater, the queue updater and the controller all act on one scene.
            var entityUpdater = _entityUpdaterFactory.Create(lifetime, sceneGraphicsController);
            var updater = _updaterFactory.Create(lifetime, viewId, entityUpdateOptions,
                sceneGraphicsController, entityUpdater);
            return _updateControllerFactory.Create(lifetime, viewId, sceneGraphicsController, idProvider, updater);
        }
    }
}
