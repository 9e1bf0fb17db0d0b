/*
 * Equality and ordering comparator for LuminousFlux. Both methods compare with
 * LuminousFlux.Epsilon as the tolerance, so fluxes closer than that count as equal. CompareTo
 * reports equal pairs as 0 and unequal ones as 1 or -1. Operands are used without a null guard.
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
    internal sealed class LuminousFluxComparator : ValueObjectComparatorBase<LuminousFlux>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(LuminousFlux left, LuminousFlux right)
        {
            // body
            return left.Equals(right, LuminousFlux.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(LuminousFlux left, LuminousFlux right)
        {
            // body
            if (left.Equals(right, LuminousFlux.Epsilon))
            {
                return 0;
            }

            // Equal pairs have already returned 0, so GreaterThan only decides the sign for values
            // that differ by more than the tolerance.
            if (left.GreaterThan(right, LuminousFlux.Epsilon))
            {
                return 1;
            }

            // Every remaining case lands here: not equal within LuminousFlux.Epsilon and not
            // greater, so left is below right.
            return -1;
        }
    }
}
