/*
 * Chains a projected boundary's edges into polylines, taking the boundary struct by readonly
 * reference.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

internal interface IBoundaryEdgesToPolylinesChainer
{
    ConstantList<Polyline3D> ChainToPolylines(in ProjectedMeshBoundary boundary);
}
