/*
 * Fixes the leader cache controller to simple leaders. Families implementing ISimpleLeader are
 * built by the simple leader factory and stored in the simple leader data cache.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSimpleLeaderByTemplateDrawableDataCacheController:
    ConcurrentLeaderByTemplateDrawableDataCacheControllerBase<ISimpleLeader, ILeaderGraphicData<ISimpleLeader>>
{
    /// <summary>
    /// Both dependencies must use the ISimpleLeader type pair, because the aggregated controller
    /// routes families to this controller by that facade type.
    /// </summary>
    public ConcurrentSimpleLeaderByTemplateDrawableDataCacheController(IConcurrentDataCacheInternal<ILeaderGraphicData<ISimpleLeader>> leaderDataCache, IConcurrentLeaderDataFactory<ISimpleLeader, ILeaderGraphicData<ISimpleLeader>> leaderDataFactory)
        : base(leaderDataCache, leaderDataFactory)
    {
        Guard.ThrowIf.Argument.IsNull(leaderDataCache);
        Guard.ThrowIf.Argument.IsNull(leaderDataFactory);
    }
}
