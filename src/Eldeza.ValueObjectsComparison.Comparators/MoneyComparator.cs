/*
 * Equality and ordering comparator for Money. Unlike the unit comparators it uses no tolerance.
 * EqualsTo is Money.Equals, and CompareTo returns 0 on that equality, 1 when the Money
 * greater-than operator holds, and -1 otherwise. No null guard is applied.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class MoneyComparator : ValueObjectComparatorBase<Money>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(Money left, Money right)
        {
            // body
            return left.Equals(right);

        }

        /// <inheritdoc />
        protected override int CompareTo(Money left, Money right)
        {
            // body
            if (left.Equals(right))
            {
                return 0;
            }

            // Only unequal pairs reach the operator, so 0 is decided by Equals alone and the
            // operator only chooses between 1 and -1.
            if (left > right)
            {
                return 1;
            }

            return -1;

        }
    }
}
