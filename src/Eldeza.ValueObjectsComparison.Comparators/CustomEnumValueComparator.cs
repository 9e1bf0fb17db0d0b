/*
 * Gives CustomEnumValue equality only, through its own Equals after both sides pass null guards.
 * The operators offered are NotSpecified, Equal and NotEqual.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CustomEnumValueComparator : ValueObjectComparatorBase<CustomEnumValue>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(CustomEnumValue left, CustomEnumValue right)
    {
        // Both guards run before left.Equals, so neither argument reaches it as null.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        return left.Equals(right);
    }
}
