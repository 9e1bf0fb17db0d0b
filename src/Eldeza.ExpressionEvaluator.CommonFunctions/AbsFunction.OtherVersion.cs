/*
 * Returns the absolute value of a double by passing it straight to Math.Abs, so -3.5 yields 3.5, 0
 * stays 0 and NaN stays NaN; the result is exposed under the name Abs.
 */
using System;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class AbsFunction : ICustomFunction<double, double>
    {
        #region  ICustomFunction

        public string Name => "Abs";

        public string Description => Strings.AbsDescription;

        public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Abs(value);

        #endregion
    }
}
