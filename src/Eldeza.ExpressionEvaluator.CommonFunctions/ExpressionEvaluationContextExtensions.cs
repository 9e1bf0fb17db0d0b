/*
 * Finds the range valid values that belong to a given parameter value of an evaluation context. It
 * also checks that all of those range values are custom enum values.
 */
using System;

using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class ExpressionEvaluationContextExtensions
    {
        public static Optional<RangeValues> GetCustomEnumRangeValidValuesByValue<TValue>(
            this ExpressionEvaluationContext evaluationContext,
            TValue value)
            where TValue : class
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            // ParameterValues and RangesValidValues are indexed in parallel. The match uses
            // reference equality because TValue is a class, so an equal but different instance is
            // not found.
            for (int i = 0; i < evaluationContext.ParameterValues.Count; i++)
            {
                if (value == evaluationContext.ParameterValues[i])
                {
                    Optional<RangeValues> rangeValues = evaluationContext.RangesValidValues[i];
                    ThrowIfNotCustomEnumValues(rangeValues);
                    return rangeValues;
                }
            }

            // Reached when no parameter is this exact instance.
            throw new InvalidOperationException("The value is not from the current context");
        }

        private static void ThrowIfNotCustomEnumValues(Optional<RangeValues> rangeValues)
        {
            // An absent range is checked as RangeValues.Empty, so it passes and is returned still
            // absent.
            foreach (object value in rangeValues.ValueOrDefault(RangeValues.Empty).Values)
            {
                if (value is not CustomEnumValue)
                {
                    throw new ArgumentException(
                        $"Only {nameof(CustomEnumValue)} expected to be in range valid values, but was: {value.GetType()}");
                }
            }
        }
    }
}
