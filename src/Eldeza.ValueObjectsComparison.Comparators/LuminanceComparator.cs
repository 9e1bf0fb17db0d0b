/*
 * Equality and ordering comparator for Luminance that uses Luminance.Epsilon as the tolerance in
 * both methods. EqualsTo returns the tolerant Equals. CompareTo returns 0 when that holds, 1 when
 * left is greater beyond the tolerance, and -1 otherwise. No null guard is applied.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class LuminanceComparator : ValueObjectComparatorBase<Luminance>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(Luminance left, Luminance right)
        {
            // body
            return left.Equals(right, Luminance.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(Luminance left, Luminance right)
        {
            // body
            if (left.Equals(right, Luminance.Epsilon))
            {
                return 0;
            }

            // Checking equality first keeps values inside the tolerance at 0, even where a plain
            // greater-than would order them.
            if (left.GreaterThan(right, Luminance.Epsilon))
            {
                return 1;
            }

            return -1;
        }
    }
}
