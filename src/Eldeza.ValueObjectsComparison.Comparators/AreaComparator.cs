/*
 * Offers equality and ordering for Area values under the tolerance Area.Epsilon, with the same
 * seven operators as the other comparable comparators. Unlike the Angle comparator, both methods
 * reject null inputs first.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AreaComparator : ValueObjectComparatorBase<Area>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Area left, Area right)
    {
        // Both guards run before any member of left is used, and right is checked first.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        return left.Equals(right, Area.Epsilon);
    }

    protected override int CompareTo(Area left, Area right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        // Returns 0 for any pair equal within Area.Epsilon, then 1 if GreaterThan holds, otherwise
        // -1.
        if (left.Equals(right, Area.Epsilon)) return 0;

        if (left.GreaterThan(right, Area.Epsilon)) return 1;

        return -1;
    }

}
