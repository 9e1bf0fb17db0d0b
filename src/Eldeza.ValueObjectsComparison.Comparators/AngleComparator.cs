/*
 * Supplies equality and ordering for Angle values using the tolerance Angle.Epsilon.
 * SupportedOperators is built once per instance by SupportedOperatorsProvider and holds
 * NotSpecified, Equal, NotEqual and the four ordering operators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AngleComparator : ValueObjectComparatorBase<Angle>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Angle left, Angle right) => left.Equals(right, Angle.Epsilon);

    protected override int CompareTo(Angle left, Angle right)
    {
        // Equality is tested first, so any pair that Equals accepts under Angle.Epsilon returns 0
        // before GreaterThan is tried. Any pair that is neither equal nor greater falls through to
        // -1.
        if (left.Equals(right, Angle.Epsilon)) return 0;

        if (left.GreaterThan(right, Angle.Epsilon)) return 1;

        return -1;
    }
}
