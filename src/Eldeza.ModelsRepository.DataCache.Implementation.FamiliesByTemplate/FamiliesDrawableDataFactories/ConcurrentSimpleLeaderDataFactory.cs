/*
 * Builds leader graphic data for simple leaders. The entries come from the base class lookup, and
 * this factory combines them with the leader into a LeaderGraphicData typed for ISimpleLeader.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSimpleLeaderDataFactory
    : ConcurrentLeaderDataFactoryBase<ISimpleLeader, ILeaderGraphicData<ISimpleLeader>>
{
    public ConcurrentSimpleLeaderDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
    }

    /// <summary>
    /// Only grips and simpleLeader are checked. nestedInstanceTransformation may be null when the
    /// leader has no valid bound product instance, and it is handed on unchanged in that case.
    /// </summary>
    protected override ILeaderGraphicData<ISimpleLeader> CreateLeaderData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
        IDataCacheEntry<IBoundProductInstanceData> nestedInstanceTransformation, ISimpleLeader simpleLeader)
    {
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(simpleLeader);

        return new LeaderGraphicData<ISimpleLeader>(nestedInstanceTransformation, simpleLeader, grips);
    }
}
