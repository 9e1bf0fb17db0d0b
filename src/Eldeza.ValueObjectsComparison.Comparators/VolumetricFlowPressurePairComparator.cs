/*
 * Lets filter conditions test flow-pressure pairs for equality alone; ordering is not offered,
 * since only the equatable operator group is requested.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two flow-pressure pairs are equal when they hold the same flow and pressure.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowPressurePairComparator : ValueObjectComparatorBase<VolumetricFlowPressurePair>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    /// <summary>
    /// No tolerance is passed, so the result is whatever the pair's own Equals decides.
    /// </summary>
    protected override bool EqualsTo(VolumetricFlowPressurePair left, VolumetricFlowPressurePair right) => left.Equals(right);
}
