/*
 * Returns the Value text of a single custom enum value after checking that the value belongs to
 * the valid range held by the evaluation context.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.Logging;
using System.Linq;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    [DoNotGenerateOverloadForCollections]
    public sealed class CustomEnumToStringFunction : ICustomFunction<CustomEnumValue, string>
    {
        #region ICustomFunction

        public string Name => "ToString";

        public string Description => Strings.ToStringDescription;

        public string Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue value)
        {
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // The empty value returns an empty string before the context is asked for a range, so
            // it never fails the range check.
            if (value.Equals(CustomEnumValue.Empty))
            {
                return string.Empty;
            }

            var rangeValidValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(value)
                                                    .ValueOrDefault(RangeValues.Empty);

            // Every other value must appear among the range values; if it does not, the helper's
            // out-of-range exception is thrown.
            if (!rangeValidValues.Values.Contains(value))
            {
                throw CustomEnumHelper.NewValueOutOfRangeException(value);
            }

            return value.Value;
        }

        #endregion
    }
}
