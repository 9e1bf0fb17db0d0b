/*
 * Supplies equality and ordering for Distance values under the tolerance Distance.Epsilon. It
 * exposes NotSpecified, Equal, NotEqual and the four ordering operators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DistanceComparator : ValueObjectComparatorBase<Distance>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Distance left, Distance right) => left.Equals(right, Distance.Epsilon);

    protected override int CompareTo(Distance left, Distance right)
    {
        // A pair equal within Distance.Epsilon returns 0 before GreaterThan is consulted. After
        // that the result is 1 for greater and -1 for everything else.
        if (left.Equals(right, Distance.Epsilon)) return 0;

        if (left.GreaterThan(right, Distance.Epsilon)) return 1;

        return -1;
    }
}
