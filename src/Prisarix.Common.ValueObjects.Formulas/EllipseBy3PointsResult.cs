/*
 * Holds an ellipse's height, width and placement matrix as read-only values; the constructor is
 * internal, so only code in this assembly can create one.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed class EllipseBy3PointsResult
{
    internal EllipseBy3PointsResult(Length height, Length width, in TransformationMatrixStruct transformationMatrix)
    {
        // Both lengths go through the null guard before any property is set.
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
