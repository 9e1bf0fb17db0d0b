/*
 * Compares Weight values for both the equality and the ordering operators, treating any two
 * weights within Weight.Epsilon of each other as equal.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.Guard.Guard;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WeightComparator : ValueObjectComparatorBase<Weight>
{
    #region properties and indexers

    /// <summary>
    /// Built once per instance from the union of the equatable and comparable operator groups.
    /// </summary>
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                         ComparisonOperatorsGroup.Comparable);

    #endregion

    #region methods

    protected override bool EqualsTo(Weight left, Weight right)
    {
        // Both operands are checked, right first, before the tolerant equality test.
        ThrowIf.Argument.IsNull(right, nameof(right));
        ThrowIf.Argument.IsNull(left, nameof(left));
        return left.Equals(right, Weight.Epsilon);
    }

    [SuppressMessage("ReSharper", "InvertIf")]
    protected override int CompareTo(Weight left, Weight right)
    {
        ThrowIf.Argument.IsNull(right, nameof(right));
        ThrowIf.Argument.IsNull(left, nameof(left));
        // Tolerant equality is tested first, so near-equal weights return 0 before GreaterThan is
        // consulted. Anything that is neither equal nor greater falls through to -1.
        if (left.Equals(right, Weight.Epsilon)) return 0;
        if (left.GreaterThan(right, Weight.Epsilon)) return +1;
        // left < right
        return -1;
    }

    #endregion
}
