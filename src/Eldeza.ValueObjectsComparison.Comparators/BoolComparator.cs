/*
 * Compares booleans by plain equality. Only the Equatable group is declared, so SupportedOperators
 * is NotSpecified, Equal and NotEqual, and no ordering is overridden.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BoolComparator : ValueObjectComparatorBase<bool>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(bool left, bool right) => left == right;
}
