/*
 * Turns a single custom enum value into a sorting priority: its zero-based index within the valid
 * range fetched from the evaluation context.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.Logging;
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CustomEnumToSortingPriorityFunction : ICustomFunction<CustomEnumValue, int>
    {
        #region ICustomFunction

        public string Name => "ToSortingPriority";

        public string Description => Strings.ToSortingPriorityDescription;

        public int Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue initialValue)
        {
            Guard.ThrowIf.Argument.IsNull(initialValue, nameof(initialValue));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

            var rangeValidValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(initialValue)
                                                    .ValueOrDefault(RangeValues.Empty);

            // The empty value sorts after every range entry. With a range of three values it
            // returns 3, one past the last index.
            if (initialValue.Equals(CustomEnumValue.Empty))
            {
                return rangeValidValues.Values.Count;
            }

            int priority = 0;
            // This is a linear scan, so with a range of X, Y, Z the value Y returns 1. A value
            // that is absent, including any non-empty value when the range is empty, falls through
            // to the exception below.
            foreach (var value in rangeValidValues.Values)
            {
                if (value.Equals(initialValue))
                {
                    return priority;
                }

                priority++;
            }

            throw CustomEnumHelper.NewValueOutOfRangeException(initialValue);
        }

        #endregion
    }
}
