/*
 * Builds leader graphic data for slope leaders. The base class gathers the bound instance entry
 * and the family grip entries, and this factory places them with the leader into a
 * LeaderGraphicData typed for ISlopeLeader.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSlopeLeaderDataFactory
    : ConcurrentLeaderDataFactoryBase<ISlopeLeader, ILeaderGraphicData<ISlopeLeader>>
{
    public ConcurrentSlopeLeaderDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
    }

    /// <summary>
    /// The bound instance entry is left unchecked on purpose: the base supplies null for a leader
    /// whose bound instance id is invalid, and LeaderGraphicData receives that null as is.
    /// </summary>
    protected override ILeaderGraphicData<ISlopeLeader> CreateLeaderData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
        IDataCacheEntry<IBoundProductInstanceData> nestedInstanceTransformation, ISlopeLeader leader)
    {
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(leader);

        return new LeaderGraphicData<ISlopeLeader>(nestedInstanceTransformation, leader, grips);
    }
}
