/*
 * Provides equality only for Color, using the type's Equals after rejecting null on either side.
 * SupportedOperators is NotSpecified, Equal and NotEqual.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ColorComparator : ValueObjectComparatorBase<Color>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(Color left, Color right)
    {
        // The guards precede left.Equals, so neither argument reaches that call as null.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        return left.Equals(right);
    }
}
