using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two data reference field ids are equal when they name the same field.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataReferenceFieldIdComparator : ValueObjectComparatorBase<DataReferenceFieldId>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(DataReferenceFieldId left, DataReferenceFieldId right) => left.Equals(right);
}
