/*
 * Keeps the outer polylines relative to a plane and drops holes, as the projector's final step.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

internal interface IOuterPolylinesFilter
{
    ConstantList<Polyline3D> KeepOuter(ConstantList<Polyline3D> polylines, Plane3D plane);
}
