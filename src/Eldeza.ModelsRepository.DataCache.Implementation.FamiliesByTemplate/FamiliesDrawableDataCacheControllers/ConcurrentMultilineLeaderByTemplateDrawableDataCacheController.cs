/*
 * Fixes the leader cache controller to multiline leaders. Families implementing IMultilineLeader
 * are built by the multiline leader factory and stored in the multiline leader data cache.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMultilineLeaderByTemplateDrawableDataCacheController:
    ConcurrentLeaderByTemplateDrawableDataCacheControllerBase<IMultilineLeader, ILeaderGraphicData<IMultilineLeader>>
{
    /// <summary>
    /// Both dependencies must use the IMultilineLeader type pair, because the aggregated controller
    /// routes families to this controller by that facade type.
    /// </summary>
    public ConcurrentMultilineLeaderByTemplateDrawableDataCacheController(IConcurrentDataCacheInternal<ILeaderGraphicData<IMultilineLeader>> leaderDataCache, IConcurrentLeaderDataFactory<IMultilineLeader, ILeaderGraphicData<IMultilineLeader>> leaderDataFactory)
        : base(leaderDataCache, leaderDataFactory)
    {
        Guard.ThrowIf.Argument.IsNull(leaderDataCache);
        Guard.ThrowIf.Argument.IsNull(leaderDataFactory);
    }
}
