/*
 * Turns text into a double through DoubleUtils.ParseWithInvariantCulture and is exposed as
 * DoubleParse.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// DoubleParse function.
    /// </summary>
    [CustomFunction]
    public sealed class DoubleParseFunction : ICustomFunction<string, double>
    {
        /// <inheritdoc/>
        public string Name => "DoubleParse";

        /// <inheritdoc/>
        public string Description => Strings.DoubleParseDescription;

        /// <inheritdoc/>
        public double Evaluate(ExpressionEvaluationContext evaluationContext, string originalString)
        {
            // A null string is rejected here with its argument name; text that is not a number is
            // left for ParseWithInvariantCulture to deal with.
            Guard.ThrowIf.Argument.IsNull(originalString, nameof(originalString));

            return DoubleUtils.ParseWithInvariantCulture(originalString);
        }
    }
}
