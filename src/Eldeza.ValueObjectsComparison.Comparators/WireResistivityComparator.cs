/*
 * Compares WireResistivity values for equality and ordering, with WireResistivity.Epsilon as the
 * tolerance in both cases.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WireResistivityComparator : ValueObjectComparatorBase<WireResistivity>
{
    #region properties and indexers

    /// <summary>
    /// Combines the equatable and comparable operator groups into one list that is fixed for the
    /// life of the instance.
    /// </summary>
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                         ComparisonOperatorsGroup.Comparable);

    #endregion

    #region methods

    /// <summary>
    /// Operands are used as given, with no guard here, unlike in WeightComparator.
    /// </summary>
    protected override bool EqualsTo(WireResistivity left, WireResistivity right) =>
        left.Equals(right, WireResistivity.Epsilon);

    [SuppressMessage("ReSharper", "InvertIf")]
    protected override int CompareTo(WireResistivity left, WireResistivity right)
    {
        // Returns 0 within the tolerance and +1 only when GreaterThan holds under that same
        // tolerance. Every other case gets -1.
        if (left.Equals(right, WireResistivity.Epsilon)) return 0;
        if (left.GreaterThan(right, WireResistivity.Epsilon)) return +1;
        // left < right
        return -1;
    }

    #endregion
}
