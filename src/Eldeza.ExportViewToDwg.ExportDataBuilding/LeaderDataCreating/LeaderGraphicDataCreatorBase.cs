/*
 * Builds leader graphic data for one leader facade type, TLeader. FamilyInterfaceType returns
 * typeof(TLeader). ConcurrentLeaderDataCreator uses that type as its dictionary key and to choose
 * the creator whose type the leader implements. Create checks the leader against TLeader and wraps
 * it, together with the bound instance entry, in an uncached data entry. The shown derived classes
 * only fix the type argument.
 */
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.Guard;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// Represents builder, that creates graphic data of leader family.
/// </summary>
/// <typeparam name="TLeader">The type of facade, that represents leader family.</typeparam>
internal abstract class LeaderGraphicDataCreatorBase<TLeader> : ILeaderDataCreator
    where TLeader : class, ILeaderBase
{
    #region Interface implementations

    /// <inheritdoc cref="ILeaderDataCreator.FamilyInterfaceType" />
    public Type FamilyInterfaceType => typeof(TLeader);

    /// <inheritdoc cref="ILeaderDataCreator.Create" />
    public IDataCacheEntry<ILeaderGraphicData> Create(IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry,
        ILeaderBase leader)
    {
        ThrowIf.Argument.IsNull(leader);

        // A leader of another facade type is rejected with InvalidOperationException naming its
        // runtime type, for example a simple leader given to the multiline creator.
        if (leader is not TLeader leaderFacade)
        {
            throw new InvalidOperationException($"Unsupported type: {leader.GetType()}");
        }

        // The leader data carries no grip groups. The bound instance entry is passed on without a
        // null check.
        var graphicData = new LeaderGraphicData<TLeader>(boundInstanceEntry,
            leaderFacade,
            Array.Empty<IDataCacheEntry<GripGroup>>());

        // The entry is keyed by the leader's family id in untyped form and typed as
        // ILeaderGraphicData<TLeader>.
        return CachelessDataCacheEntry.FromData<ILeaderGraphicData<TLeader>>(leader.FamilyId.AsUntyped(), graphicData);
    }

    #endregion
}
