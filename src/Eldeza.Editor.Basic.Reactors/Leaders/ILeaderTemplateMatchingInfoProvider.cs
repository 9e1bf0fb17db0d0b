using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

/// <summary>
/// Matches leader templates against the product instances that would own a new leader.
/// </summary>
internal interface ILeaderTemplateMatchingInfoProvider
{
    /// <summary>
    /// The matching info of every leader template of the repository that is one view with one leader.
    /// </summary>
    LeaderTemplatesMatchingInfo CollectLeaderTemplatesMatchingInfo(IRepositoryReadConnection readAccess,
        PossibleOwnersOfNewLeader possibleOwnersOfNewLeader);

    /// <summary>
    /// The matching info of one leader template; false when it is not one view with one leader.
    /// </summary>
    bool TryGetLeaderTemplateMatchingInfo(IRepositoryReadConnection readAccess, IReadOnlyProduct templateProduct,
        PossibleOwnersOfNewLeader possibleOwnersOfNewLeader,
        [MaybeNullWhen(false)] out LeaderTemplateMatchingInfo leaderTemplateMatchingInfoInstances);
}
