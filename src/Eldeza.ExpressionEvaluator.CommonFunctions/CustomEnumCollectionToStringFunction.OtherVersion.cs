/*
 * Joins custom enum values with a separator. The valid range is fetched from the evaluation
 * context and checked against the list first. The range is then walked in its own order, and each
 * range entry found in the list adds its Value, so the output follows range order, not list order.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CustomEnumCollectionToStringFunction : ICustomFunction<IReadOnlyList<CustomEnumValue>, string, string>
    {
        #region ICustomFunction

        public string Name => "ToString";

        public string Description => Strings.EnumCollectionToStringFunction;

        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CustomEnumValue> collection, string separator)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

            var rangeValidValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(collection)
                                                    .ValueOrDefault(RangeValues.Empty);
            
            CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), rangeValidValues);

            // An empty range returns an empty string early; an empty list reaches the same result
            // through the loop.
            if (rangeValidValues.Values.IsEmpty())
            {
                return string.Empty;
            }

            var sb = new StringBuilder();

            foreach (var value in rangeValidValues.Values)
            {
                // Entries that are not CustomEnumValue, or that are not in the list, are skipped.
                // A value repeated in the list appears only as often as it occurs in the range.
                if (!(value is CustomEnumValue customEnumValue) || !collection.Contains(customEnumValue))
                {
                    continue;
                }

                // The separator goes only between items, so none leads or trails. For example, a
                // range of A, B, C with a list of C, A and separator "; " gives "A; C".
                if (sb.Length != 0)
                {
                    sb.Append(separator);
                }

                sb.Append(customEnumValue.Value);
            }

            return sb.ToString();
        }

        #endregion
    }
}
