using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Type definition ids are equal when they name the same type definition.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TypeDefinitionIdComparator : ValueObjectComparatorBase<TypeDefinitionId>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(TypeDefinitionId left, TypeDefinitionId right) => left.Equals(right);
}
