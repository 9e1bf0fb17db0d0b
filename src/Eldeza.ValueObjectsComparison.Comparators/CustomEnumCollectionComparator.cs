/*
 * Compares lists of CustomEnumValue for equality and for containment, offering NotSpecified,
 * Equal, NotEqual, Contains and NotContains. Equality is delegated to
 * SequenceContainsSameElements, while containment is a subset test done by linear search.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CustomEnumCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<CustomEnumValue>>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);

    protected override bool EqualsTo(IReadOnlyList<CustomEnumValue> left, IReadOnlyList<CustomEnumValue> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        return left.SequenceContainsSameElements(right);
    }

    /// <summary>
    /// Returns true when every item of right occurs in left, using LINQ Contains with
    /// CustomEnumValue's default equality, and an empty right gives true. For example, left {A, B,
    /// C} with right {A, D} returns false at D.
    /// </summary>
    protected override bool Contains(IReadOnlyList<CustomEnumValue> left, IReadOnlyList<CustomEnumValue> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        foreach (var rightItem in right.ToReadOnly())
        {
            if (!left.Contains(rightItem))
                return false;
        }

        return true;
    }
}
