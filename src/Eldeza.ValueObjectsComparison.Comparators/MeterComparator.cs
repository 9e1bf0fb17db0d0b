/*
 * Equality and ordering comparator for Meter that treats lengths within Meter.Epsilon as equal.
 * EqualsTo returns that tolerant Equals. CompareTo checks the same equality first, then
 * GreaterThan, and yields 0, 1 or -1. Neither method guards against null operands.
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
    internal sealed class MeterComparator : ValueObjectComparatorBase<Meter>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(Meter left, Meter right)
        {
            // body
            return left.Equals(right, Meter.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(Meter left, Meter right)
        {
            // body
            if (left.Equals(right, Meter.Epsilon))
            {
                return 0;
            }

            // Only pairs that differ by more than Meter.Epsilon get here, so a tiny excess never
            // produces 1.
            if (left.GreaterThan(right, Meter.Epsilon))
            {
                return 1;
            }

            // All that is left is left lying below right beyond the tolerance.
            return -1;

        }
    }
}
