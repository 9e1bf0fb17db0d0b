/*
 * Keeps each view's cached leader drawing data in step with leaders generated from leader
 * templates. Both public methods take one shared lock and run the same update routine. That
 * routine looks up the view's cache entry and asks the provider for the view's leader-by-template
 * state. It then recreates leaders inside a repository transaction and rebuilds the cached list
 * from newly created leaders plus the old entries of unchanged leaders. A missing state or an
 * empty recreation result clears the view's data, while a missing cache entry leaves the cache
 * untouched.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;
using Eldeza.ModelsRepository.FamiliesByTemplate;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// The container gives each scope tagged with IProjectLifetimeTag its own instance, so
    /// _syncRoot serializes updates within that scope only.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDrawingDataByLeaderTemplateCacheUpdater : IConcurrentDrawingDataByLeaderTemplateCacheUpdater
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentDataCacheInternal<DrawingDataByLeaderTemplate> _drawingDataByLeaderTemplateCache;
        private readonly IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController _familiesByTemplateDrawableDataController;
        private readonly IConcurrentLeaderByLeaderTemplateCreator _leaderByLeaderTemplateCreator;
        /// <summary>
        /// Guards the read, recreate and write sequence so two updates cannot interleave and
        /// overwrite each other's cache data.
        /// </summary>
        private readonly object _syncRoot = new object();
        public ConcurrentDrawingDataByLeaderTemplateCacheUpdater(IConcurrentRepository repository,
            IConcurrentDataCacheInternal<DrawingDataByLeaderTemplate> drawingDataByLeaderTemplateCache,
            IConcurrentLeaderByLeaderTemplateCreator leaderByLeaderTemplateCreator,
            IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController familiesByTemplateDrawableDataController)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCache, nameof(drawingDataByLeaderTemplateCache));
            Guard.ThrowIf.Argument.IsNull(leaderByLeaderTemplateCreator, nameof(leaderByLeaderTemplateCreator));
            Guard.ThrowIf.Argument.IsNull(familiesByTemplateDrawableDataController, nameof(familiesByTemplateDrawableDataController));
            _drawingDataByLeaderTemplateCache = drawingDataByLeaderTemplateCache;
            _leaderByLeaderTemplateCreator = leaderByLeaderTemplateCreator;
            _familiesByTemplateDrawableDataController = familiesByTemplateDrawableDataController;
            _repository = repository;
        }

        public void UpdateForWholeViewWithExistingFamilyDataReusing(DataProvider.ViewId viewWithDwgTemplateId,
            DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider, bool ensureCacheEntryCreated)
        {
            // Runs outside the lock; without an entry the shared routine returns at its first
            // check and nothing is cached.
            if (ensureCacheEntryCreated)
            {
                _drawingDataByLeaderTemplateCache.EnsureCacheEntryCreated(viewWithDwgTemplateId.AsUntyped());
            }
            lock (_syncRoot)
            {
                // The predicate reports no leader as changed.
                UpdateForViewReusingNotChangedLeadersData(viewWithDwgTemplateId, dataForUpdateProvider,
                    isLeaderByTemplateChanged: _ => false);
            }
        }

        public void UpdateForChangedLeadersByTemplate(DataProvider.ViewId viewWithDwgTemplateId, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider,
            Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged)
        {
            // Only this path takes a caller's predicate; the whole-view path supplies its own, so
            // the check lives here.
            Guard.ThrowIf.Argument.IsNull(isLeaderByTemplateChanged, nameof(isLeaderByTemplateChanged));
            lock (_syncRoot)
            {
                UpdateForViewReusingNotChangedLeadersData(viewWithDwgTemplateId, dataForUpdateProvider,
                    isLeaderByTemplateChanged);
            }
        }

        private void UpdateForViewReusingNotChangedLeadersData(DataProvider.ViewId viewToUpdate, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider,
            Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged)
        {
            // Entries are never created by the routine, so a view without one is skipped entirely.
            if(!_drawingDataByLeaderTemplateCache.TryGetCacheEntry(viewToUpdate.AsUntyped(), out var cacheEntry))
            {
                return;
            }
            if(!dataForUpdateProvider.TryGetStateOfViewWithLeadersByTemplate(viewToUpdate, out var stateOfViewWithLeadersByTemplate))
            {
                // Clears the entry's data but keeps the entry itself, so later updates for this
                // view still find it.
                _drawingDataByLeaderTemplateCache.ClearData(viewToUpdate.AsUntyped());
                return;
            }
            // Null data or null leaders fall back to an empty list, so the set of old ids is empty
            // and no old entry can be reused.
            var oldLeadersData = cacheEntry.GetData()?.Leaders ?? ConstantList<IDataCacheEntry<ILeaderGraphicData>>.Empty;
            var leadersCreationStatus = LeadersByTemplateRecreationStatus.Empty;
            var isValidLeaderTemplateIdPredicate = dataForUpdateProvider.IsValidLeaderTemplateIdPredicate;

            // The status is assigned only inside the lambda; if it does not run, the status keeps
            // its Empty value and the data is cleared below.
            _repository.TryExecuteTransaction(db =>
            {
                // Old entry ids are passed as FamilyIds so the creator can tell which leaders
                // already exist in the cache.
                leadersCreationStatus = _leaderByLeaderTemplateCreator.RecreateChangedLeaders(db, viewToUpdate,
                    stateOfViewWithLeadersByTemplate, oldLeadersData.ToConstantSet(leaderEntry => new DataProvider.FamilyId(leaderEntry.Id)),
                    isLeaderByTemplateChanged, isValidLeaderTemplateIdPredicate);
            }, TransactionDescription.Default);
            if(leadersCreationStatus.IsEmpty)
            {
                _drawingDataByLeaderTemplateCache.ClearData(viewToUpdate.AsUntyped());
                return;
            }
            // The rebuilt list replaces the whole data of the existing entry rather than merging
            // into it.
            var updatedCacheValue = new DrawingDataByLeaderTemplate(GetCacheEntriesForLeaderByTemplate(leadersCreationStatus, oldLeadersData));
            _drawingDataByLeaderTemplateCache.UpdateData(cacheEntry, updatedCacheValue);
        }

        private ConstantList<IDataCacheEntry<ILeaderGraphicData>> GetCacheEntriesForLeaderByTemplate(LeadersByTemplateRecreationStatus leaders,
            ConstantList<IDataCacheEntry<ILeaderGraphicData>> oldLeadersEntries)
        {
            // The capacity is only a size hint, for example 2 created plus 3 unchanged gives 5;
            // the final list can be shorter.
            var resultBuilder = ConstantList.CreateBuilder<IDataCacheEntry<ILeaderGraphicData>>(leaders.CreatedLeaders.Count + leaders.NotChangedLeaders.Count);
            foreach(var leaderData in leaders.CreatedLeaders)
            {
                // Each created leader goes into the aggregated controller, which returns the cache
                // entry that is stored here.
                var leaderEntry = _familiesByTemplateDrawableDataController.PushDataAndGetAs<ILeaderGraphicData>(leaderData);
                resultBuilder.Add(leaderEntry);
            }
            // With no unchanged leaders, scanning the old entries would add nothing.
            if(leaders.NotChangedLeaders.IsEmpty)
            {
                return resultBuilder.MoveToConstant();
            }
            // Unchanged leaders keep their old relative order after all created ones. For example,
            // old entries A, B and C, created D and unchanged {C, A} give D, A, C. An unchanged id
            // with no old entry is not added.
            foreach(var oldLeaderEntry in oldLeadersEntries)
            {
                if(leaders.NotChangedLeaders.Contains(new DataProvider.FamilyId(oldLeaderEntry.Id)))
                {
                    resultBuilder.Add(oldLeaderEntry);
                }
            }
            return resultBuilder.MoveToConstant();
        }
    }
}
