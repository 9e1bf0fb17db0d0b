/*
 * Carries the radius and centre-placed transformation matrix produced by
 * CircleBy3PointsFinder.TryFind; the internal constructor keeps construction inside this assembly.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed class CircleBy3PointsResult
{
    internal CircleBy3PointsResult(Length radius, in TransformationMatrixStruct transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
        Radius = radius;
        TransformationMatrix = transformationMatrix;
    }

    public Length Radius { get; }

    public TransformationMatrixStruct TransformationMatrix { get; }
}
