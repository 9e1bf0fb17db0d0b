/*
 * Pairs the view id of a leader with the product instances that match its template, as input for
 * choosing which instance should own the leader.
 */
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
    public sealed record LeaderWithPossibleOwners(ViewId LeaderViewId, ConstantList<InstanceMatchingLeaderTemplate> Instances);   
}
