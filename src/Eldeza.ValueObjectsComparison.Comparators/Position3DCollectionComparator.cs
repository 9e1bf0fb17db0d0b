/*
 * Equality-only comparator for ordered lists of Position3D. After null guards it requires equal
 * counts, then compares positions pairwise by index through a private Position3DComparator. So [P,
 * Q] and [Q, P] are unequal unless P and Q also match each other.
 */
using System.Collections.Generic;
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
    internal sealed class Position3DCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<Position3D>>
    {
        /// <summary>
        /// This instance is constructed directly rather than taken from the container, so element
        /// equality follows Position3DComparator's rule of Position3D.Equals with Meter.Epsilon.
        /// </summary>
        private readonly Position3DComparator _position3DComparator = new Position3DComparator();

        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable);

        /// <inheritdoc />
        protected override bool EqualsTo(IReadOnlyList<Position3D> left, IReadOnlyList<Position3D> right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));
            // body
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (left.Count != right.Count)
            {
                // A count mismatch ends the check before any element is read, which also keeps the
                // indexed loop inside both lists.
                return false;
            }

            for (int i = 0; i < left.Count; i++)
            {
                if (!_position3DComparator.IsConditionTrue(ComparisonOperator.Equal, left[i], right[i]))
                {
                    return false;
                }
            }
            // Reached for two empty lists or when every pair matched.
            return true;
        }
    }
}
