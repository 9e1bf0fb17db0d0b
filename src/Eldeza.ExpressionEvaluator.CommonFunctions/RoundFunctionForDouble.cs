/*
 * Exposes the one-argument Round formula function, which rounds a double to the nearest int.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RoundFunctionForDouble : ICustomFunction<double, int>, IDocumentableFunction
{
    public string Name => "Round";

    public string Description => Resources.Strings.RoundDescription;

    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // Midpoints round away from zero, so 2.5 gives 3 and -2.5 gives -3.
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }
}
