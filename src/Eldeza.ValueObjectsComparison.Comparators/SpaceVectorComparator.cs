/*
 * Lets filter conditions test space vectors for equality only, since the equatable group covers
 * just equal and not equal; matching rests wholly on SpaceVector's own Equals, and no tolerance is
 * applied here.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two space vectors are equal when they are the same vector.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpaceVectorComparator : ValueObjectComparatorBase<SpaceVector>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(SpaceVector left, SpaceVector right) => left.Equals(right);
}
