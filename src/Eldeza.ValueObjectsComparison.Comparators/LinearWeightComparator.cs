/*
 * Equality and ordering comparator for LinearWeight with LinearWeight.Epsilon as its tolerance.
 * Null operands are rejected in both methods. EqualsTo returns the tolerant LinearWeight.Equals.
 * CompareTo returns 0 when that holds, 1 when left is greater beyond the tolerance, and -1
 * otherwise.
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
    internal sealed class LinearWeightComparator : ValueObjectComparatorBase<LinearWeight>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable |
                ComparisonOperatorsGroup.Comparable);

        /// <inheritdoc />
        protected override bool EqualsTo(LinearWeight left, LinearWeight right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Equals(right, LinearWeight.Epsilon);

        }

        /// <inheritdoc />
        protected override int CompareTo(LinearWeight left, LinearWeight right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // As in EqualsTo, right is guarded first, so two nulls report right.
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            if (left.Equals(right, LinearWeight.Epsilon))
            {
                return 0;
            }

            // Values within the tolerance have already returned 0, so a small difference never
            // reaches this ordering step.
            if (left.GreaterThan(right, LinearWeight.Epsilon))
            {
                return 1;
            }

            // Every remaining pair has left below right by more than LinearWeight.Epsilon.
            return -1;
        }
    }
}
