/*
 * Equality and ordering comparator for NullableWrapperOfStruct<DateTime>. EqualsTo defers to the
 * wrapper's Equals. CompareTo orders an empty wrapper before any wrapper that holds a DateTime,
 * and compares two present values with DateTime.CompareTo.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class NullableWrapperOfStructDateTimeComparator : ValueObjectComparatorBase<NullableWrapperOfStruct<DateTime>>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(NullableWrapperOfStruct<DateTime> left, NullableWrapperOfStruct<DateTime> right)
        {
            // body
            return left.Equals(right);

        }

        /// <inheritdoc />
        protected override int CompareTo(NullableWrapperOfStruct<DateTime> left, NullableWrapperOfStruct<DateTime> right)
        {
            // body
            if (!left.Value.HasValue && !right.Value.HasValue)
            {
                // Two empty wrappers rank as equal.
                return 0;
            }

            // When both values are present, DateTime.CompareTo's result is returned as it is.
            if (left.Value.HasValue && right.Value.HasValue)
            {
                return left.Value.Value.CompareTo(right.Value.Value);
            }

            // Exactly one side is empty here. A present left ranks above an empty right and
            // returns 1, while an empty left with a present right falls through to -1.
            if (left.Value.HasValue)
            {
                return 1;
            }

            return -1;

        }
    }
}
