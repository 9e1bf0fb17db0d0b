/*
 * Provides generic equality and containment for read-only lists of an enum type T. It carries no
 * container attribute; EnumCollectionComparatorsGenerator instantiates it by reflection, one
 * closed type per enum. The operators offered are NotSpecified, Equal, NotEqual, Contains and
 * NotContains.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ValueObjectsComparison.Comparators;

internal sealed class EnumCollectionComparator<T> : ValueObjectComparatorBase<IReadOnlyList<T>> where T : struct, Enum
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);

    protected override bool EqualsTo(IReadOnlyList<T> left, IReadOnlyList<T> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);

        return left.SequenceContainsSameElements(right);
    }

    /// <summary>
    /// Works as a subset test: it returns false at the first item of right not found in left, and
    /// true otherwise, including when right is empty. Duplicates in right are simply checked again.
    /// </summary>
    protected override bool Contains(IReadOnlyList<T> left, IReadOnlyList<T> right)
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
