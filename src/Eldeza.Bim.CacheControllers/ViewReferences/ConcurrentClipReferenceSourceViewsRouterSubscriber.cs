/*
 * Keeps two clip-reference collectors in step with the views of non-template products. Subscribe
 * registers a handler that feeds both collectors whenever a view with at least one clip reference
 * is routed, and another that makes both forget a view once it stops matching. It then seeds both
 * collectors from the views already stored in the repository. FeedCollectors is the single path
 * into the collectors, so both receive the same view id.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    sealed partial class ConcurrentClipReferenceSourceViewsRouterSubscriber : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentSourceViewClipReferencesCollector _clipReferencesCollector;
        private readonly IConcurrentViewClipReferenceStructureCollector _structureCollector;

        public ConcurrentClipReferenceSourceViewsRouterSubscriber(
            IConcurrentRepository repository,
            IConcurrentSourceViewClipReferencesCollector clipReferencesCollector,
            IConcurrentViewClipReferenceStructureCollector structureCollector)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(clipReferencesCollector, nameof(clipReferencesCollector));
            Guard.ThrowIf.Argument.IsNull(structureCollector, nameof(structureCollector));
            _repository = repository;
            _clipReferencesCollector = clipReferencesCollector;
            _structureCollector = structureCollector;
        }

        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Only views of non-template products with a nonempty ViewClipReferences list pass. A
            // view whose list becomes empty stops satisfying this filter and reaches the removal
            // handler below.
            var observer = router
                .ForProducts<IAnyNotTemplateProductDescription>()
                .ForViews<IViewWithViewClipReferencesDescription>()
                .WhereLightweight(data => data.Item2.ViewClipReferences.Count > 0);

            observer.Do(data =>
            {
                FeedCollectors(data.Item2.Id, data.Item2.ViewClipReferences.ToReadOnly());
            });

            observer.OnDataStopSatisfying(id =>
            {
                // The callback gets a raw id, so it is wrapped as a ViewId. Both collectors drop
                // the view, so neither keeps entries the other has lost.
                _clipReferencesCollector.ForgetView(new ViewId(id));
                _structureCollector.ForgetView(new ViewId(id));
            });

            // The handlers are registered before this snapshot, so views already in the repository
            // are fed here and later changes come through the router. The connection is disposed
            // when Subscribe returns.
            using var connection = _repository.ReadConnection(true);
            foreach (var(_, view, clipReferences) in connection.EnumerateViewsWithClipReferences())
                FeedCollectors(view.Id, clipReferences);
        }

        /// <summary>
        /// Each collector receives its own projection of the same references: clip entries for the
        /// references collector and edges for the structure collector.
        /// </summary>
        private void FeedCollectors(ViewId viewId, ReadOnlyList<IViewClipReference> clipReferences)
        {
            _clipReferencesCollector.OnViewClipsChanged(viewId, CollectClipEntries(clipReferences));
            _structureCollector.OnViewClipsChanged(viewId, CollectEdges(clipReferences));
        }
    }
}
