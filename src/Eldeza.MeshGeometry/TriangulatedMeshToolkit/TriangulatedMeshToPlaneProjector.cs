using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Projects a <see cref="TriangulatedMesh3D"/> onto a 2D plane and returns the outer boundary polylines of
/// the projected silhouette. The pipeline is project and weld vertices, identify boundary edges, chain
/// edges into closed polylines, drop holes.
/// </summary>
internal sealed class TriangulatedMeshToPlaneProjector : ITriangulatedMeshToPlaneProjector
{
    private readonly ProjectedMeshBoundaryEdgesCalculator _boundaryEdgesCalculator;
    private readonly IBoundaryEdgesToPolylinesChainer _chainer;
    private readonly IOuterPolylinesFilter _outerPolylinesFilter;

    public TriangulatedMeshToPlaneProjector(
        ProjectedMeshBoundaryEdgesCalculator boundaryEdgesCalculator,
        IBoundaryEdgesToPolylinesChainer     chainer,
        IOuterPolylinesFilter                outerPolylinesFilter)
    {
        ThrowIf.Argument.IsNull(boundaryEdgesCalculator);
        ThrowIf.Argument.IsNull(chainer);
        ThrowIf.Argument.IsNull(outerPolylinesFilter);

        _boundaryEdgesCalculator = boundaryEdgesCalculator;
        _chainer                 = chainer;
        _outerPolylinesFilter    = outerPolylinesFilter;
    }

    /// <inheritdoc />
    public ConstantList<Polyline3D> Project(TriangulatedMesh3D mesh3D, Plane3D plane)
    {
        ThrowIf.Argument.IsNull(mesh3D);
        ThrowIf.Argument.IsNull(plane);

        // The boundary must stay alive until the chainer returns, since disposal returns its
        // arrays to the pools that the chainer reads from.
        using var boundary  = _boundaryEdgesCalculator.Calculate(mesh3D, plane);
        var       polylines = _chainer.ChainToPolylines(boundary);

        // Polylines are filtered against the same plane they were projected on.
        return _outerPolylinesFilter.KeepOuter(polylines, plane);
    }
}
