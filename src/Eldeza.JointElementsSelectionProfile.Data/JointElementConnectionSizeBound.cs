/*
 * Describes one side of a size range on a family field: a lower bound uses >= and an upper bound
 * uses <. The Lower and Upper factories validate the field id. GetStrictest picks whichever of two
 * limits narrows the range more.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    /// <summary>
    /// The positional constructor accepts any operator and skips the field check. A bound built
    /// that way can fail later in GetStrictest.
    /// </summary>
    [Immutable]
    public readonly record struct JointElementConnectionSizeBound(
        FamilyFieldId FieldId,
        ComparisonOperator Operator)
    {
        private const ComparisonOperator LowerBoundOperator = ComparisonOperator.GreaterOrEqual;
        /// <summary>
        /// Less, not LessOrEqual, so the upper limit itself falls outside the range.
        /// </summary>
        private const ComparisonOperator UpperBoundOperator = ComparisonOperator.Less;

        public static JointElementConnectionSizeBound Lower(FamilyFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

            return new JointElementConnectionSizeBound(fieldId, LowerBoundOperator);
        }

        public static JointElementConnectionSizeBound Upper(FamilyFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

            return new JointElementConnectionSizeBound(fieldId, UpperBoundOperator);
        }

        /// <summary>
        /// For a lower bound the larger limit wins, so 100 and 150 give 150. For an upper bound the
        /// smaller wins, so 100 and 150 give 100.
        /// </summary>
        public Length GetStrictest(Length first, Length second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // The switch matches on the constants above, so changing either constant also changes
            // which operator this accepts.
            return Operator switch
            {
                LowerBoundOperator => Length.Max(first, second),
                UpperBoundOperator => Length.Min(first, second),
                _ => throw new InvalidOperationException($"Size bound operator {Operator} has no strictness order.")
            };
        }
    }
}
