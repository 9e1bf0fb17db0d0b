using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two data reference collection field ids are equal when they name the same field.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataReferenceCollectionFieldIdComparator : ValueObjectComparatorBase<DataReferenceCollectionFieldId>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(DataReferenceCollectionFieldId left, DataReferenceCollectionFieldId right) => left.Equals(right);
}
