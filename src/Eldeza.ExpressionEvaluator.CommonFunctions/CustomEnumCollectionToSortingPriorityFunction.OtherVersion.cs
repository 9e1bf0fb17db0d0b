/*
 * Builds a sorting-priority string for a list of custom enum values. The valid range for those
 * values is fetched from the evaluation context, and every list value is checked against that
 * range. EnumCollectionToMaskedPriorityConverter then builds the string from the list and the
 * range.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CustomEnumCollectionToSortingPriorityFunction : ICustomFunction<IReadOnlyList<CustomEnumValue>, string>
    {
        #region ICustomFunction

        public string Name => "ToSortingPriority";

        public string Description => Strings.CollectionToSortingPriorityDescription;

        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CustomEnumValue> collection)
        {
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

            // When the context yields no range, RangeValues.Empty is used instead, and the range
            // check and the conversion both run against that empty range.
            var rangeValidValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(collection)
                                                    .ValueOrDefault(RangeValues.Empty);
            
            CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), rangeValidValues);

            // Cast throws InvalidCastException if any range value is not a CustomEnumValue.
            return EnumCollectionToMaskedPriorityConverter.ToSoringPriority(collection.ToReadOnly(), rangeValidValues.Values.Cast<CustomEnumValue>().ToList());
        }

        #endregion
    }
}
