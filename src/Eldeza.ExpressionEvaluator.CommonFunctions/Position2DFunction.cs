/*
 * Exposes the Position formula function for two Meter arguments and builds a Position2D from x and
 * y.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class Position2DFunction :
    ICustomFunction<Meter, Meter, Position2D>, IDocumentableFunction
{
    /// <summary>
    /// Shares the name Position with Position3DFunction, which takes three Meter arguments.
    /// </summary>
    public string Name => "Position";

    public string Description => Resources.Strings.Position2DDescription;

    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y) =>
        new(x, y);
}
