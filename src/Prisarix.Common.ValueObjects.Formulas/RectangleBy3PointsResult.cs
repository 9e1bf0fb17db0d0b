/*
 * Stores a rectangle's height, width and the matrix that places it, all read-only; the internal
 * constructor means instances come only from code inside this assembly.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed class RectangleBy3PointsResult
{
    internal RectangleBy3PointsResult(Length height, Length width, in TransformationMatrixStruct transformationMatrix)
    {
        // Height and width are both passed through the null guard before assignment.
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(width, nameof(width));
        Height = height;
        Width = width;
        TransformationMatrix = transformationMatrix;
    }

    public Length Height { get; }

    public Length Width { get; }

    public TransformationMatrixStruct TransformationMatrix { get; }
}
