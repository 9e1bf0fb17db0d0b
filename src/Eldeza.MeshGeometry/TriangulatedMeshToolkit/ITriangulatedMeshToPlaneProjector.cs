using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Implementations return closed outer outlines only, with holes removed and coincident vertices
/// merged.
/// </summary>
public interface ITriangulatedMeshToPlaneProjector
{
    /// <summary>
    /// Projects the mesh onto the plane and returns the OUTER boundary polylines of the projected silhouette.
    /// Internal holes are discarded. Returns an empty list when the mesh has no boundary edges within the plane.
    /// </summary>
    ConstantList<Polyline3D> Project(TriangulatedMesh3D mesh3D, Plane3D plane);
}
