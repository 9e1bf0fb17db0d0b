/*
 * Equality and ordering comparator for PositiveScalar with PositiveScalar.Epsilon as its
 * tolerance. EqualsTo returns Equals with that tolerance. CompareTo first applies the same
 * tolerant equality and only then GreaterThan, so results are 0, 1 or -1. Neither method guards
 * against null operands.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class PositiveScalarComparator : ValueObjectComparatorBase<PositiveScalar>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(PositiveScalar left, PositiveScalar right)
        {
            // body
            return left.Equals(right, PositiveScalar.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(PositiveScalar left, PositiveScalar right)
        {
            // body
            if (left.Equals(right, PositiveScalar.Epsilon))
            {
                return 0;
            }

            // Only pairs differing by more than PositiveScalar.Epsilon reach this check, so
            // GreaterThan decides just the sign.
            if (left.GreaterThan(right, PositiveScalar.Epsilon))
            {
                return 1;
            }

            // Left is not equal within tolerance and not greater, so it ranks below right.
            return -1;

        }
    }
}
