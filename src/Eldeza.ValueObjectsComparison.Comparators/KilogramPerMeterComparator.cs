/*
 * Compares linear mass values with a tolerance: both equality and ordering go through
 * KilogramPerMeter.Epsilon, so values closer than it count as equal and neither is treated as
 * greater.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Values within KilogramPerMeter.Epsilon are equal; greater only beyond it.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class KilogramPerMeterComparator : ValueObjectComparatorBase<KilogramPerMeter>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(KilogramPerMeter left, KilogramPerMeter right) => left.Equals(right, KilogramPerMeter.Epsilon);

    protected override int CompareTo(KilogramPerMeter left, KilogramPerMeter right)
    {
        // The tolerant equality check comes first, so values within Epsilon give 0 even when one
        // is slightly larger; only after that is the greater test made.
        if (left.Equals(right, KilogramPerMeter.Epsilon)) return 0;

        if (left.GreaterThan(right, KilogramPerMeter.Epsilon)) return 1;

        return -1;
    }
}
