/*
 * Keeps one project-wide map in a shared data cache under the server repository's id, from product
 * instance composition or view id to the set of families violating exclusivity in it. Subscribe
 * registers handlers for family-collection changes on products and on views, then rebuilds the
 * entries for every product and its views. Each handler and the rebuild start from a copy of the
 * cached map, recompute entries only for the compositions they visit, and push the result back, or
 * clear the cache entry when the map ends up empty. Every read-modify-push runs under one lock, so
 * batches handled by this controller apply one after another.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

/// <summary>
/// Provides concurrent working cache of narrow family exclusivity violations across
/// all instance compositions and views for the current project.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFamilyExclusivityViolationDataCacheController : IConcurrentEventRouterSubscriber
{
    private readonly IConcurrentRepository _repository;
    /// <summary>
    /// Key under which the whole project's violation map is read from and pushed to the cache.
    /// </summary>
    private readonly InstanceId _serverRepositoryId;
    /// <summary>
    /// Serialises copy, modify and push; without it two handlers could copy the same cached map and
    /// the later push would drop the other's changes.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData> _projectFamilyExclusivityViolationDataCache;

    public ConcurrentFamilyExclusivityViolationDataCacheController(
        IConcurrentRepository repository,
        IConcurrentServerRepository serverRepository,
        IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData> projectFamilyExclusivityViolationDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        Guard.ThrowIf.Argument.IsNull(projectFamilyExclusivityViolationDataCache);

        _repository = repository;
        _serverRepositoryId = serverRepository.RepositoryId;
        _projectFamilyExclusivityViolationDataCache = projectFamilyExclusivityViolationDataCache;
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter);

        // Per the strategy names, bursts of changes arrive as batched EventPacks and handlers may
        // run on any thread, which is why the handlers take the lock.
        eventRouter.With<
            IPublicationOnPause200MsInEventStormingStrategy,
            IAnyThreadExecutorStrategy>()
            // ReSharper disable once AssignNullToNotNullAttribute
            .ForProducts()
            // ReSharper disable once AssignNullToNotNullAttribute
            .SubscribeOnChangeFamilyCollection(OnProductInstanceCompositionFamiliesChanged);

        eventRouter.With<
            IPublicationOnPause200MsInEventStormingStrategy,
            IAnyThreadExecutorStrategy>()
            // ReSharper disable once AssignNullToNotNullAttribute
            .ForViews()
            // ReSharper disable once AssignNullToNotNullAttribute
            .SubscribeOnChangeFamilyCollection(OnProductViewFamiliesChanged);

        // The rebuild runs after subscribing, so a change arriving in between is picked up by the
        // rebuild, by its handler, or both.
        SynchronizeDataCache();
    }

    /// <summary>
    /// Recomputes the entry of each product and each of its views, starting from the cached map;
    /// keys that are not visited here are neither updated nor removed.
    /// </summary>
    private void SynchronizeDataCache()
    {
        lock (_syncRoot)
        {
            var exclusivityViolationsBuilder = GetFamilyExclusivityViolationsCopy();

            using var connection = _repository.ReadConnection(true);
            foreach (var product in connection.GetProducts())
            {
                UpdateComponentExclusivityViolations(exclusivityViolationsBuilder, product.AsFamilyComposition());
                foreach (var view in product.ModelViewsRead)
                {
                    UpdateComponentExclusivityViolations(exclusivityViolationsBuilder, view.AsFamilyComposition());
                }
            }

            // Turns the builder into the constant map that is pushed.
            var result = exclusivityViolationsBuilder.MoveToConstant();
            PushProjectFamilyExclusivityViolationData(result);
        }
    }

    /// <summary>
    /// Returns a builder seeded with every entry of the cached map, or an empty builder when
    /// nothing is cached under the server repository id; changes go into this new builder and reach
    /// the cache only through a push.
    /// </summary>
    private ConstantDictionary<InstanceId,ConstantSet<FamilyFacadeId>>.Builder GetFamilyExclusivityViolationsCopy()
    {
        var result = ConstantDictionary.CreateBuilder<InstanceId, ConstantSet<FamilyFacadeId>>();

        if (_projectFamilyExclusivityViolationDataCache.TryGetCachedData(_serverRepositoryId, out var serverRepositoryData))
        {
            if (!serverRepositoryData.ExclusivityViolations.IsEmpty)
            {
                foreach (var (componentId, exclusivityViolations) in serverRepositoryData.ExclusivityViolations)
                {
                    result[componentId] = exclusivityViolations;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Products and views differ only in how an event's target id is resolved to a family
    /// composition; both then share the same update path.
    /// </summary>
    private void OnProductInstanceCompositionFamiliesChanged(
        EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
        UpdateAndPushProjectFamilyExclusivityViolations(pack,
            TryGetProductInstanceCompositionAsFamilyComposition);
    }

    private void OnProductViewFamiliesChanged(
        EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
        UpdateAndPushProjectFamilyExclusivityViolations(pack,
            TryGetProductViewAsFamilyComposition);
    }

    private static bool TryGetProductInstanceCompositionAsFamilyComposition(
        IRepositoryReadAccess connection,
        InstanceId objectId,
        [MaybeNullWhen(false)] out IReadOnlyFamilyComposition familyComposition)
    {
        if (connection.TryGetProductInstanceComposition(objectId, out var productInstanceComposition))
        {
            familyComposition = productInstanceComposition.AsFamilyComposition();
            return true;
        }

        // An id that is not found yields false and the caller skips it, so any earlier map entry
        // for that id stays as it was.
        familyComposition = null;
        return false;
    }

    private static bool TryGetProductViewAsFamilyComposition(
        IRepositoryReadAccess connection,
        InstanceId viewId,
        [MaybeNullWhen(false)] out IReadOnlyFamilyComposition familyComposition)
    {
        // The event carries a plain InstanceId, so it is wrapped in a ViewId for the view lookup.
        if (connection.TryGetProductView(new ViewId(viewId), out var view))
        {
            familyComposition = view.AsFamilyComposition();
            return true;
        }

        familyComposition = null;
        return false;
    }

    /// <summary>
    /// For each event in the batch, resolves its ToObjectId with the given provider and recomputes
    /// that composition's entry; several events for the same id simply recompute the same key
    /// again.
    /// </summary>
    private void UpdateAndPushProjectFamilyExclusivityViolations(
        EventPack<ReferenceCollectionFieldItemChangedEventArgs> packWithComponentIds,
        TryGetFamilyComposition familyCompositionProvider)
    {
        lock (_syncRoot)
        {
            var exclusivityViolations = GetFamilyExclusivityViolationsCopy();

            using var connection = _repository.ReadConnection(true);
            foreach (var pack in packWithComponentIds)
            {
                if (familyCompositionProvider(connection, pack.EventArgs.ToObjectId, out var familyComposition))
                {
                    UpdateComponentExclusivityViolations(exclusivityViolations, familyComposition);
                }
            }

            var projectViolations = exclusivityViolations.MoveToConstant();
            PushProjectFamilyExclusivityViolationData(projectViolations);
        }
    }

    /// <summary>
    /// Stores the composition's violation set under its id when the result has a non-empty value,
    /// otherwise removes the id, so the map holds only compositions with violations; for example, a
    /// view whose families stop conflicting loses its key.
    /// </summary>
    private static void UpdateComponentExclusivityViolations(
        ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>>.Builder exclusivityViolations,
        IReadOnlyFamilyComposition familyComposition)
    {
        var componentExclusivityViolations =
            familyComposition.BuildFamilyExclusivityViolations();
        if (componentExclusivityViolations.HasNonEmptyValue())
        {
            exclusivityViolations[familyComposition.Id] = componentExclusivityViolations.Value;
        }
        else
        {
            exclusivityViolations.Remove(familyComposition.Id);
        }
    }

    /// <summary>
    /// An empty map clears the cache entry instead of pushing empty data, so readers find no data
    /// rather than an empty violation set.
    /// </summary>
    private void PushProjectFamilyExclusivityViolationData(
        ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>> exclusivityViolations)
    {
        if (exclusivityViolations.Count == 0)
        {
            _projectFamilyExclusivityViolationDataCache.ClearData(_serverRepositoryId);
        }
        else
        {
            var projectFamilyExclusivityViolationData =
                new ProjectFamilyExclusivityViolationData(exclusivityViolations);
            _projectFamilyExclusivityViolationDataCache.PushData(
                _serverRepositoryId,
                projectFamilyExclusivityViolationData);
        }
    }

    /// <summary>
    /// Try-pattern lookup from an id to a family composition; the result is non-null only when it
    /// returns true.
    /// </summary>
    private delegate bool TryGetFamilyComposition(
        IRepositoryReadAccess connection,
        InstanceId objectId,
        [MaybeNullWhen(false)] out IReadOnlyFamilyComposition result);
}
