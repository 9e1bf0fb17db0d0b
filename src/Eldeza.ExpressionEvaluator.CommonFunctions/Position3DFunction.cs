/*
 * Exposes the three-argument Position formula function and builds a Position3D from x, y and z
 * given in Meter.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class Position3DFunction :
    ICustomFunction<Meter, Meter, Meter, Position3D>, IDocumentableFunction
{
    /// <summary>
    /// Uses the same formula name as Position2DFunction; the two differ in their argument count.
    /// </summary>
    public string Name => "Position";

    public string Description => Resources.Strings.Position3DDescription;

    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y, Meter z) =>
        new(x, y, z);
}
