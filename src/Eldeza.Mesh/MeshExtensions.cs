/*
 * Public entry points for cutting a mesh and for getting its bounding box before or after a cut;
 * each non-trivial cut builds a new MeshCutter.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public static class MeshExtensions
{
    public static MeshCutResult Cut(this Mesh mesh, MeshCuttingParameters cuttingParameters)
    {
        mesh.ThrowIf().Argument.IsNull();
        cuttingParameters.ThrowIf().Argument.IsNull();

        // A trivial cut returns the input mesh unchanged as head and the shared empty mesh as
        // tail.
        if (cuttingParameters.IsTrivial())
        {
            return new MeshCutResult(mesh, Mesh.Empty);
        }

        var cutter = new MeshCutter(cuttingParameters);
        return cutter.CutMeshAndShiftTailMesh(mesh);
    }

    /// <summary>
    /// The box of every vertex of the mesh; none for an empty mesh.
    /// </summary>
    public static BoundingBox3D BoundingBox(this Mesh mesh)
    {
        mesh.ThrowIf().Argument.IsNull();

        return BoundingBox3D.Create(mesh.Vertices);
    }

    public static BoundingBox3D BoundingBoxForCutMesh(this Mesh mesh, MeshCuttingParameters cuttingParameters)
    {
        mesh.ThrowIf().Argument.IsNull();
        cuttingParameters.ThrowIf().Argument.IsNull();

        // No cut takes place, so the box is that of the original vertices.
        if (cuttingParameters.IsTrivial())
        {
            return BoundingBox3D.Create(mesh.Vertices);
        }

        var cutter = new MeshCutter(cuttingParameters);
        return cutter.CalcBoundingBoxForCutMeshAndShiftTailMesh(mesh);
    }
}
