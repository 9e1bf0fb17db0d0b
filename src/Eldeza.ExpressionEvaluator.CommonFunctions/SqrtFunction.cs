/*
 * Exposes the Sqrt formula function, which returns Math.Sqrt of a double; as Math.Sqrt defines, a
 * negative input yields NaN rather than an error.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class SqrtFunction : ICustomFunction<double, double>, IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "Sqrt";

    /// <inheritdoc />
    public string Description => Resources.Strings.SqrtFunctionDescription;

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => Math.Sqrt(value);
}
