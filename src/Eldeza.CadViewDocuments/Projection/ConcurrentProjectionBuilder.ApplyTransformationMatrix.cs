using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Vector3 = System.Numerics.Vector3;

namespace Eldeza.CadViewDocuments.Projection;

internal sealed partial class ConcurrentProjectionBuilder
{
    /// <summary>
    /// Moves the mesh's model points into world coordinates, as the projector's float vectors.
    /// </summary>
    private static ReadOnlyList<Vector3> ApplyTransformationMatrix(
        ReadOnlyList<Position3D> modelPoints,
        in TransformationMatrixStruct transformationMatrix)
    {
        var worldPoints = new Vector3[modelPoints.Count];
        for (var i = 0; i < modelPoints.Count; i++)
        {
            worldPoints[i] = transformationMatrix.Transform(modelPoints[i]).ToVector3();
        }

        return worldPoints.ToReadOnly();
    }
}
