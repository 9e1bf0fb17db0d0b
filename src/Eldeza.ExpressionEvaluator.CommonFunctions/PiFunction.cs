/*
 * Exposes a zero-argument formula function named Pi that returns Math.PI as a plain double, with
 * no unit attached.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class PiFunction : ICustomFunction<double>, IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "Pi";

    /// <inheritdoc />
    public string Description => Resources.Strings.PiFunctionDescription;

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext) => Math.PI;
}
