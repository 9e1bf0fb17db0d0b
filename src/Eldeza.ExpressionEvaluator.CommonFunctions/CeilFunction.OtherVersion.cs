/*
 * Rounds a double up to the next whole number and returns it as an int, so 2.1 gives 3 and -2.7
 * gives -2.
 */
using System;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CeilFunction : ICustomFunction<double, int>
    {
        #region  ICustomFunction

        public string Name => "Ceil";

        public string Description => Strings.CeilDescription;

        public int Evaluate(ExpressionEvaluationContext evaluationContext, double value) => (int)Math.Ceiling(value);

        #endregion
    }
}
