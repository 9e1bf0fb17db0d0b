using Eldeza.Geometry;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary> Функция перемещения точки по линии. </summary>
[CustomFunction]
public sealed class MovePointAlongLineFunction :
    ICustomFunction<Position3D, Vector3, Distance, Position3D>, IDocumentableFunction
{
    /// <summary>
    /// Formulas call this function by this name, and the name must match what they use.
    /// </summary>
    public string Name => "MovePointAlongLine";

    public string Description => Resources.Strings.MovePointAlongLineDescription;

    /// <summary>
    /// Moves the point by the distance along the direction; a zero direction throws.
    /// </summary>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D point, Vector3 direction, Distance distance)
    {
        Vector3 unit = direction.Normalize();
        return new Position3D(point.X + distance.Meter * unit.X, point.Y + distance.Meter * unit.Y, point.Z + distance.Meter * unit.Z);
    }
}
