using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two family field ids in a hierarchy are equal when they name the same field by the same path.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyFieldIdInHierarchyComparator : ValueObjectComparatorBase<FamilyFieldIdInHierarchy>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(FamilyFieldIdInHierarchy left, FamilyFieldIdInHierarchy right) => left.Equals(right);
}
