/*
 * Supplies equality and ordering for Current values under the tolerance Current.Epsilon. It
 * exposes NotSpecified, Equal, NotEqual and the four ordering operators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CurrentComparator : ValueObjectComparatorBase<Current>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Current left, Current right) => left.Equals(right, Current.Epsilon);

    protected override int CompareTo(Current left, Current right)
    {
        // The order of tests matters: a pair within Current.Epsilon returns 0 even if GreaterThan
        // would hold, then 1 for greater, else -1.
        if (left.Equals(right, Current.Epsilon)) return 0;

        if (left.GreaterThan(right, Current.Epsilon)) return 1;

        return -1;
    }

}
