/*
 * Equality and ordering comparator for Length that uses Length.Epsilon as its tolerance. Both
 * methods first reject null operands. EqualsTo then asks Length.Equals with that tolerance, and
 * CompareTo maps the tolerant Equals and GreaterThan checks onto 0, 1 or -1.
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
    internal sealed class LengthComparator : ValueObjectComparatorBase<Length>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(Length left, Length right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // Right is guarded before left, so two null operands report right.
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Equals(right, Length.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(Length left, Length right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            if (left.Equals(right, Length.Epsilon))
            {
                return 0;
            }

            // This runs only after tolerant equality has failed, so the pair already differs by
            // more than Length.Epsilon and GreaterThan only picks the sign.
            if (left.GreaterThan(right, Length.Epsilon))
            {
                return 1;
            }

            // The pair is neither equal within tolerance nor greater, so left is treated as the
            // smaller length.
            return -1;
        }
    }
}
