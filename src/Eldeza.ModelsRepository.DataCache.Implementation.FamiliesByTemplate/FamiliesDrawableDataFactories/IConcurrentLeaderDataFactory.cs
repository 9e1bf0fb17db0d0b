using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

/// <summary>
/// Builds a leader's drawable data.
/// </summary>
internal interface IConcurrentLeaderDataFactory<in TLeader, out TLeaderData>
    where TLeader : class, ILeaderBase
    where TLeaderData : class
{
    /// <summary>
    /// Builds the leader's data from the leader, its bound instance and its family's grips.
    /// </summary>
    TLeaderData CreateLeaderData(TLeader leader);
}
