/*
 * Registers "Angle", which returns the Angle between two Vector3 values by calling AngleTo on the
 * first vector.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AngleFunction : ICustomFunction<Vector3, Vector3, Angle>
{
    public string Name => "Angle";
    public string Description => Strings.AngleDescription;

    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
    {
        // A fixed tolerance of 1e-5 is passed to AngleTo together with the second vector.
        const double epsilon = 0.00001;
        return first.AngleTo(in second, epsilon);
    }
}
