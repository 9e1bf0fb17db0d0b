using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Two data value field ids are equal when they name the same field.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataValueFieldIdComparator : ValueObjectComparatorBase<DataValueFieldId>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(DataValueFieldId left, DataValueFieldId right) => left.Equals(right);
}
