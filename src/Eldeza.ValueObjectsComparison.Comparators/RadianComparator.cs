/*
 * Compares angles in radians, using Radian.Epsilon as the tolerance for both equality and
 * ordering, so nearly equal angles count as equal.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Values within Radian.Epsilon are equal; greater only beyond it.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RadianComparator : ValueObjectComparatorBase<Radian>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Radian left, Radian right) => left.Equals(right, Radian.Epsilon);

    protected override int CompareTo(Radian left, Radian right)
    {
        if (left.Equals(right, Radian.Epsilon)) return 0;

        // This point is reached only when the angles differ by more than the tolerance; anything
        // GreaterThan does not accept is then treated as less, giving -1.
        if (left.GreaterThan(right, Radian.Epsilon)) return 1;

        return -1;
    }
}
