/*
 * Builds flat projection polylines from one triangulated mesh in two ways.
 * BuildWithHiddenLineRemoval wraps the mesh in a single-mesh scene, runs the hidden line removal
 * projector along the Z-plane view direction and flattens every visible segment.
 * BuildWithContouring hands the mesh to a mesh-to-plane projector on the Z-axis plane and flattens
 * each contour it returns. Both return an empty list when the vertices or the indices are empty.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.MeshGeometry.TriangulatedMeshToolkit;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading;
using Polyline3D = Prisarix.Common.ValueObjects.Common.Polyline3D;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Предоставляет способ построения проекций путем удаления невидимых линий или использования нормали контуринга.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIsolatedProjectionBuilder : IConcurrentIsolatedProjectionBuilder
{
    /// <summary>
    /// Id given to the only mesh in the scene; every visible segment is expected to carry it.
    /// </summary>
    private const int MeshId = 0;

    private readonly IConcurrentHiddenLineRemovalProjector _hiddenLineRemovalProjector;
    private readonly ITriangulatedMeshToPlaneProjector _triangulatedMeshToPlaneProjector;

    /// <summary>
    /// Создаёт экземпляр построителя изолированных проекций.
    /// </summary>
    /// <param name="hiddenLineRemovalProjector">Проектор с удалением невидимых линий.</param>
    /// <param name="triangulatedMeshToPlaneProjectorFactory">Фабрика проектора сетки на плоскость для получения контуринга.</param>
    public ConcurrentIsolatedProjectionBuilder(
        IConcurrentHiddenLineRemovalProjector hiddenLineRemovalProjector,
        IConcurrentTriangulatedMeshToPlaneProjectorFactory triangulatedMeshToPlaneProjectorFactory)
    {
        Guard.ThrowIf.Argument.IsNull(hiddenLineRemovalProjector);
        Guard.ThrowIf.Argument.IsNull(triangulatedMeshToPlaneProjectorFactory);

        _hiddenLineRemovalProjector = hiddenLineRemovalProjector;
        // The projector is created once here and reused for every contouring call made on this
        // instance.
        _triangulatedMeshToPlaneProjector = triangulatedMeshToPlaneProjectorFactory.Create();
    }

    internal ConstantList<Prisarix.Common.ValueObjects.Common.Polyline3D> BuildWithHiddenLineRemoval(
        IReadOnlyList<Position3D> vertices,
        IReadOnlyList<int> indices,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(indices);

        try
        {
            // Cancellation here, cancellation after the projection, and an
            // OperationCanceledException all give the same empty list as empty input does. Callers
            // therefore cannot tell a cancelled build from empty geometry.
            if (cancellationToken.IsCancellationRequested ||
                vertices.Count == 0 ||
                indices.Count == 0)
            {
                return ConstantList<Polyline3D>.Empty;
            }

            // Vertices are converted to vectors for the projection mesh, which takes the indices
            // as given.
            Prisarix.Common.ValueObjects.Geometry.Projection.Mesh mesh = new(ProjectionUtils.ToVectors(vertices.ToReadOnly()), indices, MeshId);
            Scene scene = new(new[] { mesh });
            var projectionResult = _hiddenLineRemovalProjector.Project(scene, ProjectionUtils.ZPlaneProjectionViewDirection, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
            {
                return ConstantList<Polyline3D>.Empty;
            }
            ReadOnlyList<Segment> projectionLines = projectionResult
                .VisibleSegments
                .ToReadOnly();
            // The capacity matches the segment count, since each visible segment becomes one
            // polyline.
            ConstantList<Polyline3D>.Builder projectionLinesBuilder = ConstantList.CreateBuilder<Polyline3D>(projectionLines.Count);
            foreach (Segment visiblePolySegment in projectionLines)
            {
                // With a single mesh in the scene, any other MeshId means the projector output is
                // inconsistent, so it fails as a postcondition instead of being drawn.
                Guard.ThrowIf.Postcondition.Failed(visiblePolySegment.MeshId == MeshId, $"Unexpected MeshId {visiblePolySegment.MeshId}. Expected MeshId is {MeshId}.");
                projectionLinesBuilder.Add(
                    visiblePolySegment.ToFlattenPolyline3D());
            }
            return projectionLinesBuilder.MoveToConstant();
        }
        catch (OperationCanceledException)
        {
            return ConstantList<Polyline3D>.Empty;
        }
    }

    /// <summary>
    /// Создает проекцию с построением контуринга (контура сечения).
    /// </summary>
    public ConstantList<Polyline3D> BuildWithContouring(
        IReadOnlyList<Position3D> vertices,
        IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(indices);

        // Unlike the hidden line path, this one takes no cancellation token and runs to completion
        // once started.
        if (vertices.Count == 0 || indices.Count == 0)
        {
            return ConstantList<Polyline3D>.Empty;
        }

        var contures = _triangulatedMeshToPlaneProjector.Project(
            new Eldeza.MeshGeometry.TriangulatedMesh3D(vertices, indices),
            ZAxisProjection.Plane);

        var visiblePolyline3Ds = ConstantList.CreateBuilder<Prisarix.Common.ValueObjects.Common.Polyline3D>(contures.Count);
        foreach (var polyline3D in contures)
        {
            // Each contour is flattened through ProjectionUtils before it is added, one polyline
            // per contour.
            visiblePolyline3Ds.Add(ProjectionUtils.ToFlattenPolyline3D(polyline3D));
        }

        return visiblePolyline3Ds.MoveToConstant();
    }
}
