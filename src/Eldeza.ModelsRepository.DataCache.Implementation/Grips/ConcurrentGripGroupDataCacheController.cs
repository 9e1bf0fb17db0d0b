/*
 * Builds grip groups for predefined families and keeps them in a shared data cache in step with
 * the repository. Each GetOrAddCacheEntries overload narrows its input to predefined families and
 * looks up a grip point provider by the family's interface type. It then pushes the resulting
 * group into the cache keyed by the family id, and families without a provider yield no entry.
 * When a provider reports indirect dependencies, the family is recorded against each of them, so
 * SynchronizeDataCache refreshes the cached groups based on the changed ids and also those of
 * families depending on them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGripGroupDataCacheController : IConcurrentOldGripGroupDataCacheController, IConcurrentGripGroupDataCacheController
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentDataCacheInternal<GripGroup> _gripGroupsDataCache;
    /// <summary>
    /// Maps the object id of an indirect dependency to the families whose grip groups were built
    /// from it. TryCreateGripsGroup fills it and SynchronizeDataCache reads it, so a change to the
    /// dependency also refreshes those families.
    /// </summary>
    private readonly ConcurrentDictionary<RepositoryObjectId, ConcurrentHashSet<FamilyId>> _additionalDependencies = new();
    /// <summary>
    /// Providers keyed by the facade type they serve; TryCreateGripsGroup looks them up by a
    /// family's interface type.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, IGripPointProvider> _gripPointProviders;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public ConcurrentGripGroupDataCacheController(IConcurrentRepository repository,
        IConcurrentDataCacheInternal<GripGroup> gripGroupsDataCache,
        IReadOnlyList<IGripPointProvider> gripPointProviders
    )
    {
        Guard.ThrowIf.Argument.IsNull(gripPointProviders);
        Guard.ThrowIf.Argument.IsNull(gripGroupsDataCache);
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _gripGroupsDataCache = gripGroupsDataCache;
        // ToDictionary throws if two providers report the same FamilyFacadeType, so at most one
        // provider per type is allowed.
        _gripPointProviders = gripPointProviders.ToDictionary(disabledProvider => disabledProvider.FamilyFacadeType, provider => provider);
    }

    /// <inheritdoc />
    internal IReadOnlyList<IDataCacheEntry<GripGroup>> GetOrAddCacheEntries(
        IReadOnlyFamilyComposition familyComposition)
    {
        Guard.ThrowIf.Argument.IsNull(familyComposition);
        var entries = new List<IDataCacheEntry<GripGroup>>();
        // Only predefined families are considered; the result has one entry per family with a
        // provider and is empty if none has one.
        foreach (var family in familyComposition.Families.OfType<IReadOnlyPredefinedFamily>())
        {
            if (TryCreateGripsGroup(family, out var gripGroup))
            {
                var gripGroupDataCacheEntry = _gripGroupsDataCache.PushData(family.Id.AsUntyped(), gripGroup);
                entries.Add(gripGroupDataCacheEntry);
                continue;
            }
        }

        return entries;
    }

    /// <inheritdoc />
    public IReadOnlyList<IDataCacheEntry<GripGroup>>  GetOrAddCacheEntries(
        IReadOnlyPredefinedFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        if (!TryCreateGripsGroup(family, out var gripGroup))
        {
            return Array.Empty<IDataCacheEntry<GripGroup>>();
        }

        var gripGroupDataCacheEntries = new List<IDataCacheEntry<GripGroup>>(1);
        var gripGroupDataCacheEntry = _gripGroupsDataCache.PushData(family.Id.AsUntyped(), gripGroup);
        gripGroupDataCacheEntries.Add(gripGroupDataCacheEntry);
        return gripGroupDataCacheEntries;
    }

    /// <inheritdoc />
    public IReadOnlyList<IDataCacheEntry<GripGroup>> GetOrAddCacheEntries(ProductInstanceId productInstanceId)
    {
        using var connection = _repository.ReadConnection(true);
        if (connection.TryGetProductInstance(productInstanceId, out var productInstance))
        {
            return GetOrAddCacheEntries(productInstance.AsFamilyComposition());
        }

        return Array.Empty<IDataCacheEntry<GripGroup>>();
    }

    /// <inheritdoc />
    public IReadOnlyList<IDataCacheEntry<GripGroup>>  GetOrAddCacheEntries(
        FamilyId familyId)
    {
        using var connection = _repository.ReadConnection(true);
        if (connection.TryGetPredefinedFamily(familyId, out var predefinedFamily))
            return GetOrAddCacheEntries(predefinedFamily);
        return Array.Empty<IDataCacheEntry<GripGroup>>();
    }

    public void SynchronizeDataCache(ReadOnlySet<FamilyId> familyIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(familyIds.IsValid, nameof(familyIds));

        // One read connection serves every family and dependent family synchronized in this call.
        using var connection = _repository.ReadConnection(true);

        foreach (var familyId in familyIds)
        {
            SynchronizeFamily(familyId, connection);
            // Families recorded as depending on this one are refreshed too, so a change reaches
            // grip groups built from data outside their own family.
            if (_additionalDependencies.TryGetValue(familyId.DataObjectId, out var additionalDependencies))
            {
                foreach (var additionalDependency in additionalDependencies)
                {
                    SynchronizeFamily(additionalDependency, connection);
                }
            }   
        }
    }

    private void SynchronizeFamily(FamilyId familyId, IRepositoryReadConnection connection)
    {
        // The callback is static and receives this controller and the connection through the tuple
        // state, so it captures nothing; it runs for each cached entry based on the given id.
        _gripGroupsDataCache.ForeachDataBasedOn(familyId.AsUntyped(), static (ctx, changedFamily) =>
        {
            var connection = ctx.Item2;

            if (!connection.TryGetPredefinedFamily(new FamilyId(changedFamily.Id), out var predefinedFamily))
            {
                // The family no longer exists in the repository, so its cached grip group is
                // removed instead of rebuilt.
                ctx.Item1._gripGroupsDataCache.ClearData(changedFamily);
                return;
            }

            if (!ctx.Item1.TryCreateGripsGroup(predefinedFamily, out var gripGroup))
            {
                // A cached group exists, so a provider matched this family when it was built;
                // finding none now is treated as an error.
                throw new InvalidOperationException("Absent grip controller for already existed GripGroup");
            }
            
            ctx.Item1._gripGroupsDataCache.UpdateData(changedFamily, gripGroup);
        }, (this, connection));
    }
    private bool TryCreateGripsGroup(IReadOnlyPredefinedFamily family,
        [NotNullWhen(true)] out GripGroup? gripGroup)
    {
        if (_gripPointProviders.TryGetValue(family.PredefinedFamilyDescription.IfaceType, out var gripPointProvider))
        {
            // The provider may also return ids of other data the group was built from; null means
            // there are none.
            gripGroup = gripPointProvider.GetGripGroup(family, out var indirectDependencies);
            if (indirectDependencies is null)
                return true;
            foreach (var indirectDependency in indirectDependencies)
            {
                // GetOrAdd creates the set for a new dependency id, and TryAdd ignores an already
                // recorded family, so repeated builds add no duplicates.
                _additionalDependencies.GetOrAdd(indirectDependency.DataObjectId, 
                    _ => new ConcurrentHashSet<FamilyId>())
                    .TryAdd(family.Id);
            }
            return true;
        }

        gripGroup = null;
        return false;
    }

}
