/*
 * Equality and ordering comparator for Kilogram that treats masses within Kilogram.Epsilon as
 * equal. EqualsTo passes that tolerance to Kilogram.Equals. CompareTo turns the tolerant Equals
 * and GreaterThan checks into the usual 0, 1 or -1 result. Neither method guards against null.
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
    internal sealed class KilogramComparator : ValueObjectComparatorBase<Kilogram>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(Kilogram left, Kilogram right)
        {
            // body
            return left.Equals(right, Kilogram.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(Kilogram left, Kilogram right)
        {
            // body
            if (left.Equals(right, Kilogram.Epsilon))
            {
                return 0;
            }

            // Equality is tested first, so values inside the tolerance yield 0 before GreaterThan
            // is asked. Reaching this check means the two masses differ by more than the
            // tolerance.
            if (left.GreaterThan(right, Kilogram.Epsilon))
            {
                return 1;
            }

            return -1;

        }
    }
}
