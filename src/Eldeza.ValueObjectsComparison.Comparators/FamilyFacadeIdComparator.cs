using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two family facade ids are equal when they name the same facade.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyFacadeIdComparator : ValueObjectComparatorBase<FamilyFacadeId>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(FamilyFacadeId left, FamilyFacadeId right) => left.Equals(right);
}
