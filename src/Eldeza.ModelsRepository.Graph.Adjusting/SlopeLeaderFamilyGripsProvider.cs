/*
 * Leader grip provider for slope leaders. All grip reading and moving come from
 * LeaderFamilyGripProviderBase.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.LeadersTransformation;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// GripPointProviderRegistrator finds and registers this type through this attribute.
/// </summary>
[GripPointProvider]
internal sealed class SlopeLeaderFamilyGripsProvider : LeaderFamilyGripProviderBase<ISlopeLeader>
{
    public SlopeLeaderFamilyGripsProvider(IConcurrentLeaderTransformer leaderTransformer, IConcurrentRepository repository) : base(leaderTransformer, repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(leaderTransformer, nameof(leaderTransformer));
    }
}
