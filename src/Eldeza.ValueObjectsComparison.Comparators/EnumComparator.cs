using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Eldeza.ValueObjectsComparison.Comparators;

internal sealed class EnumComparator<T> : ValueObjectComparatorBase<T> where T : struct, Enum
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    /// <summary>
    /// Enumeration values support equality only, compared by their own Equals.
    /// </summary>
    protected override bool EqualsTo(T left, T right) => left.Equals(right);
}
