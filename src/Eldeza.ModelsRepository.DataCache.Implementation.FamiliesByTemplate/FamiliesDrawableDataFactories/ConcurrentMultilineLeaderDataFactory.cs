/*
 * Builds leader graphic data for multiline leaders. The base class looks up the bound instance
 * entry and the family grip entries, and this factory wraps them together with the leader in a
 * LeaderGraphicData typed for IMultilineLeader.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMultilineLeaderDataFactory
    : ConcurrentLeaderDataFactoryBase<IMultilineLeader, ILeaderGraphicData<IMultilineLeader>>
{
    public ConcurrentMultilineLeaderDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
    }

    /// <summary>
    /// grips and leader are checked, but nestedInstanceTransformation is not, because the base
    /// passes null for a leader without a valid bound product instance. That null goes straight
    /// into the LeaderGraphicData constructor.
    /// </summary>
    protected override ILeaderGraphicData<IMultilineLeader> CreateLeaderData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
        IDataCacheEntry<IBoundProductInstanceData> nestedInstanceTransformation, IMultilineLeader leader)
    {
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(leader);

        return new LeaderGraphicData<IMultilineLeader>(nestedInstanceTransformation, leader, grips);
    }
}
