using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two speed-colour pairs are equal when they hold the same speed and colour.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedColorPairComparator : ValueObjectComparatorBase<SpeedColorPair>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(SpeedColorPair left, SpeedColorPair right) => left.Equals(right);
}
