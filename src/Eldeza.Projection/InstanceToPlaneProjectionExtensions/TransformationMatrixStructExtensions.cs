using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Projection.InstanceToPlaneProjectionExtensions;

/// <summary>
/// The matrix forms an instance's projection onto a plane is built with.
/// </summary>
public static class TransformationMatrixStructExtensions
{
    /// <summary>
    /// The same transformation as the class the mesh transformer takes.
    /// </summary>
    public static TransformationMatrix ToTransformationMatrix(this in TransformationMatrixStruct matrix) => matrix;
}
