using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two speed-pressure pairs are equal when they hold the same speed and pressure.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedPressurePairComparator : ValueObjectComparatorBase<SpeedPressurePair>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(SpeedPressurePair left, SpeedPressurePair right) => left.Equals(right);
}
