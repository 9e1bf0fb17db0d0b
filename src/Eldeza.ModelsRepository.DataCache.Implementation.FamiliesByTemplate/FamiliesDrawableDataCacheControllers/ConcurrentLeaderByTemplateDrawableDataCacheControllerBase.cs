/*
 * Builds cached leader data by passing each leader straight to a leader data factory. Unlike
 * graphic symbols, no other cache is consulted, and storing the result is left to the inherited
 * base.
 */
using JetBrains.Annotations;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

internal abstract class ConcurrentLeaderByTemplateDrawableDataCacheControllerBase<TLeader, TLeaderData>:
    ConcurrentFamilyByTemplateDrawableDataCacheControllerBase<TLeader, TLeaderData>
    where TLeader : class, ILeaderBase
    where TLeaderData : class, ILeaderGraphicData<ILeaderBase>
{
    private readonly IConcurrentLeaderDataFactory<TLeader, TLeaderData> _leaderDataFactory;

    protected ConcurrentLeaderByTemplateDrawableDataCacheControllerBase(IConcurrentDataCacheInternal<TLeaderData> leaderDataCache, IConcurrentLeaderDataFactory<TLeader, TLeaderData> leaderDataFactory)
        : base(leaderDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(leaderDataCache);
        Guard.ThrowIf.Argument.IsNull(leaderDataFactory);
        _leaderDataFactory = leaderDataFactory;
    }

    [MustUseReturnValue]
    protected override TLeaderData CreateFamilyData(TLeader family)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // Only the leader itself reaches the factory, so any extra data the factory needs must
        // come from its own dependencies.
        return _leaderDataFactory.CreateLeaderData(family);
    }
}
