/*
 * Exposes the NearestPointAtLine formula function, which takes a target point, a point on a line
 * and the line's direction, and gets its result from Position3D.NearestPointAtLine.
 */
using Eldeza.Geometry;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary> Функция получения ближайшей точки на линии к заданной точке. </summary>
[CustomFunction]
public sealed class NearestPointAtLineFunction :
    ICustomFunction<Position3D, Position3D, Vector3, Position3D>, IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "NearestPointAtLine";

    /// <inheritdoc />
    public string Description => Resources.Strings.NearestPointAtLine;

    /// <inheritdoc />
    public Position3D Evaluate(
        ExpressionEvaluationContext evaluationContext,
        Position3D target,
        Position3D pointOnLine,
        Vector3 direction)
    {
        // Argument order matters here: the target is the receiver, and the line is given by
        // pointOnLine together with direction.
        return target.NearestPointAtLine(in pointOnLine, in direction);
    }
}
