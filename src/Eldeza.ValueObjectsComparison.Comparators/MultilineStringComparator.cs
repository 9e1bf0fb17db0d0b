/*
 * Comparator for MultilineString that supports equality plus containment and exact-place
 * containment. Each method first rejects null operands. EqualsTo then defers to
 * MultilineString.Equals. Contains, StartsWith and EndsWith test the right operand's Value against
 * the left's Value with ordinal comparison, so matching is case-sensitive and culture-insensitive.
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
    internal sealed class MultilineStringComparator : ValueObjectComparatorBase<MultilineString>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Containable |
                ComparisonOperatorsGroup.ExactPlaceContainable);

        /// <inheritdoc />
        protected override bool EqualsTo(MultilineString left, MultilineString right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Equals(right);

        }

        /// <inheritdoc />
        protected override bool Contains(MultilineString left, MultilineString right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // After these guards, Contains looks for right's Value anywhere in left's. With
            // ordinal matching, a left of "Alpha\nBeta" contains "Beta" but not "beta", and an
            // empty right Value matches any left.
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Value.Contains(right.Value, StringComparison.Ordinal);

        }

        /// <inheritdoc />
        protected override bool StartsWith(MultilineString left, MultilineString right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // StartsWith anchors the same ordinal match at the start of left's Value, so
            // "Alpha\nBeta" starts with "Alpha" but not with "Beta".
            ThrowIf.Argument.IsNull(left, nameof(left));
            // body
            return left.Value.StartsWith(right.Value, StringComparison.Ordinal);

        }

        /// <inheritdoc />
        protected override bool EndsWith(MultilineString left, MultilineString right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // EndsWith anchors the match at the end of left's Value. As with StartsWith, an empty
            // right Value returns true.
            ThrowIf.Argument.IsNull(left, nameof(left));
            // body
            return left.Value.EndsWith(right.Value, StringComparison.Ordinal);
        }
    }
}
