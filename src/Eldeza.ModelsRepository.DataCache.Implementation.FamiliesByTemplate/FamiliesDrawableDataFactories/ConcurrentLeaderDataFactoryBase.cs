/*
 * Shared base for the leader graphic data factories. For a leader, it looks up the bound product
 * instance entry, but only when the leader's bound instance id is valid. It also looks up the grip
 * group entries for the leader's family. The derived factory then builds the concrete leader data
 * from these. Both cache sources are injected once and reused for every leader.
 */
using System.Collections.Generic;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

internal abstract class ConcurrentLeaderDataFactoryBase<TLeader, TLeaderData>
    : IConcurrentLeaderDataFactory<TLeader, TLeaderData>
    where TLeader : class, ILeaderBase
    where TLeaderData : class, ILeaderGraphicData<TLeader>
{
    private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
    /// <summary>
    /// Read only for leaders whose IdOfBoundProductInstance is valid.
    /// </summary>
    private readonly IConcurrentCacheAccess<IBoundProductInstanceData> _boundProductInstanceDataCacheAccess;

    protected abstract TLeaderData CreateLeaderData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IDataCacheEntry<IBoundProductInstanceData> nestedInstanceTransformation, TLeader leader);

    protected ConcurrentLeaderDataFactoryBase(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);

        _gripGroupDataCacheController = gripGroupDataCacheController;
        _boundProductInstanceDataCacheAccess = boundProductInstanceDataCacheAccess;
    }
        
    public TLeaderData CreateLeaderData(TLeader leader)
    {
        Guard.ThrowIf.Argument.IsNull(leader);
            
        var boundInstanceId = leader.IdOfBoundProductInstance;

        // An invalid id yields a null entry and skips the cache lookup entirely. Derived overloads
        // must therefore accept a null nestedInstanceTransformation, and the leader factories
        // shown pass it on without a check.
        var boundInstanceTransformationEntry = !boundInstanceId.IsValid
            ? null
            : _boundProductInstanceDataCacheAccess.GetOrAddDataCacheEntry(boundInstanceId.AsUntyped());
            
        // Grip entries are fetched for every leader, whether or not it has a bound instance.
        var grips = _gripGroupDataCacheController.GetOrAddCacheEntries(leader.FamilyId);

        return CreateLeaderData(grips, boundInstanceTransformationEntry, leader);
    }
}
