/*
 * Exposes a two-argument formula function named Minimum that returns the smaller of two Meter
 * values and does not use the evaluation context.
 */
using Eldeza.Geometry;
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class MinimumFunction :
    ICustomFunction<Meter, Meter, Meter>, IDocumentableFunction
{
    public string Name => "Minimum";

    public string Description => Resources.Strings.MinimumDescription;

    public Meter Evaluate(
        ExpressionEvaluationContext evaluationContext,
        Meter arg1,
        Meter arg2)
    {
        // Meter.Zero sits where other calls pass Meter.Epsilon; when arg1 is not less than arg2,
        // including when they are equal, arg2 is returned.
        return arg1.LessThan(in arg2, in Meter.Zero)
            ? arg1
            : arg2;
    }
}
