using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Projection transformation matrix.
/// </summary>
/// <param name="Matrix">Matrix.</param>
[NonCanonicalObject]
public sealed record ProjectionTransformationMatrix(TransformationMatrixStruct Matrix)
{
    /// <summary>
    /// Identity matrix.
    /// </summary>
    public static readonly ProjectionTransformationMatrix Identity = new (TransformationMatrixStruct.Identity); 
    
    /// <summary>
    /// Convert from <see cref="TransformationMatrixStruct"/> class to <see cref="ProjectionTransformationMatrix"/> class.
    /// </summary>
    /// <param name="matrix">A struct.</param>
    public static implicit operator ProjectionTransformationMatrix (TransformationMatrixStruct matrix) => new (matrix);
}
