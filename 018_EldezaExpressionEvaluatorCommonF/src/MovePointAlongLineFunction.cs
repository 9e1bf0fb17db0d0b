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
}
