/*
 * Gives CalendarTimeInterval equality and ordering with no tolerance argument, relying on the
 * type's own Equals and > operator. SupportedOperators covers both the Equatable and Comparable
 * groups.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CalendarTimeIntervalComparator : ValueObjectComparatorBase<CalendarTimeInterval>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(CalendarTimeInterval left, CalendarTimeInterval right) => left.Equals(right);

    protected override int CompareTo(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        // Equals is tested before >, so the result is 0 for equal intervals, then 1 when left >
        // right, and -1 for every remaining case.
        if (left.Equals(right))
            return 0;

        if (left > right)
            return 1;

        return -1;
    }
}
