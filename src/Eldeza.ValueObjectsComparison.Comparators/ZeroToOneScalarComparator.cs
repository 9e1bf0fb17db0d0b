/*
 * Compares ZeroToOneScalar values for equality and ordering, using ZeroToOneScalar.Epsilon as the
 * tolerance for both.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ZeroToOneScalarComparator : ValueObjectComparatorBase<ZeroToOneScalar>
{
    #region properties and indexers

    /// <summary>
    /// The list is computed once per instance from the equatable and comparable groups combined.
    /// </summary>
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                         ComparisonOperatorsGroup.Comparable);

    #endregion

    #region methods

    /// <summary>
    /// Values within the tolerance count as equal here. This method adds no null guard.
    /// </summary>
    protected override bool EqualsTo(ZeroToOneScalar left, ZeroToOneScalar right) =>
        left.Equals(right, ZeroToOneScalar.Epsilon);

    [SuppressMessage("ReSharper", "InvertIf")]
    protected override int CompareTo(ZeroToOneScalar left, ZeroToOneScalar right)
    {
        // The order of checks matters: tolerant equality comes before GreaterThan, so close values
        // give 0. Whatever is left after both checks is treated as less than and returns -1.
        if (left.Equals(right, ZeroToOneScalar.Epsilon)) return 0;
        if (left.GreaterThan(right, ZeroToOneScalar.Epsilon)) return +1;
        // left < right
        return -1;
    }

    #endregion
}
