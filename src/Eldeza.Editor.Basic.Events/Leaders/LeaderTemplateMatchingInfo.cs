/*
 * Result record for one leader template in a view: the instances matching it and details about an
 * instance that does not.
 */
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Leaders;

public sealed record LeaderTemplateMatchingInfo(ViewId ViewId, string TemplateProductName,
                                                ConstantList<InstanceMatchingLeaderTemplate> MatchingInstances,
                                                InstanceNotMatchedToLeaderTemplateInfo MismatchInfo)
{
    public bool AnyMatching
    {
        // LINQ Any makes this true as soon as MatchingInstances holds at least one element.
        get { return MatchingInstances.Any(); }
    }
}
