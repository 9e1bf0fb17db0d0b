/*
 * Collects the shell meshes drawn for each top instance of a projection, together with the camera
 * transform in effect when each shell was drawn. SetCurrentTopInstance opens a new group of
 * shells, which later Shell calls fill. ResetGeometryAt reopens an existing group and empties it
 * so it can be redrawn. The model transform stack and the camera transform are shared state, and
 * the cached combined transform is cleared whenever either changes. Every other primitive, and
 * both clip boundaries, are accepted and ignored. GetProjectionGeometryResult turns the groups and
 * the running mesh count into the final result.
 */
namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

using System;
using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Guard = Prisarix.Common.Guard.Guard;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;

internal sealed partial class CollectProjectionGraphicPartsGiWorldGeometry
    : IProjectionGiWorldGeometry
{
    /// <summary>
    /// The model transforms are pushed and popped by the drawing code, and the most recent one sits
    /// on top.
    /// </summary>
    private readonly Stack<TransformationMatrixStruct> _transformations = new();
    /// <summary>
    /// Holds one entry per top instance, in the order SetCurrentTopInstance was called.
    /// ResetGeometryAt addresses entries by this index.
    /// </summary>
    private ConstantList<ShellEntitiesInfo>.Builder _shellEntitiesInfos = ConstantList.CreateBuilder<ShellEntitiesInfo>(0);

    private TransformationMatrixStruct _cameraTransformation = TransformationMatrixStruct.Identity;
    private TransformationMatrixStruct? _cachedCurrentCameraTransformation;

    /// <summary>
    /// Stays null until SetCurrentTopInstance or ResetGeometryAt runs. Until then Shell throws
    /// through its field guard.
    /// </summary>
    private ShellEntitiesInfo _currentShellEntitiesInfo = null!;
    /// <summary>
    /// A running total of meshes across all groups. It must drop by a group's count whenever that
    /// group is cleared.
    /// </summary>
    private int _totalMeshCount;

    /// <summary>
    /// With an empty stack this falls back to identity, so code outside any push sees no model
    /// transform.
    /// </summary>
    private TransformationMatrixStruct CurrentTransform =>
        _transformations.TryPeek(out TransformationMatrixStruct current) ? current : TransformationMatrixStruct.Identity;

    public TransformationMatrixStruct GetModelToWorldTransform() => CurrentCameraTransformation;

    /// <summary>
    /// Computes the inverse of the current camera transform on every call.
    /// </summary>
    public TransformationMatrixStruct GetWorldToModelTransform() => CurrentCameraTransformation.Inverse();

    public void PushModelTransform(Vector3 normal)
    {
        // Converts the normal into a plane-to-world matrix and pushes it like any other model
        // transform.
        var normalMat = normal.PlaneToWorld();
        PushModelTransform(in normalMat);
    }

    public void PopModelTransform()
    {
        // Popping an empty stack throws, so each pop must match an earlier push.
        _transformations.Pop();
        _cachedCurrentCameraTransformation = null;
    }

    /// <summary>
    /// Clipping is ignored here. One shared no-op disposable is returned, so scoped usage still
    /// compiles and disposes.
    /// </summary>
    public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox) => NoOpDisposable.Instance;

    public IDisposable PushPrismClipBoundaryScoped(
        ReadOnlyList<Position3D> baseContour,
        Meter minZ,
        Meter maxZ)
        => NoOpDisposable.Instance;

    /// <summary>
    /// The curve, line, polygon, text and ray primitives are deliberately empty, since only shells
    /// are collected.
    /// </summary>
    public void Circle(Position3D center, Length radius, Vector3 normal)
    {
    }

    public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint)
    {
    }

    public void CircularArc(Position3D center, Length radius, Vector3 normal,
        Vector3 startVector, Angle sweepAngle, ArcType arcType)
    {
    }

    public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType)
    {
    }

    public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
    {
    }

    public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal)
    {
    }

    public void Line(Position3D start, Position3D end, Vector3 normal)
    {
    }

    public void WorldLine(Position3D first, Position3D second)
    {
    }

    public void Polygon(IReadOnlyList<Position3D> vertices)
    {
    }

    public void Polygon(ReadOnlySpan<Position3D> vertices)
    {
    }

    public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(indices, "indices");
        Guard.ThrowIf.Argument.IsNull(vertices, "vertices");
        Guard.ThrowIf.Field.IsNull(_currentShellEntitiesInfo, "_currentShellEntitiesInfo");

        // Empty shells are skipped entirely and do not count toward the total.
        if (vertices.Count == 0 || indices.Count == 0)
        {
            return;
        }

        // Each mesh records the camera transform current at draw time. A later push, pop or camera
        // change does not affect meshes already added.
        _currentShellEntitiesInfo.Meshes
            .Add(new TransformedMesh(vertices, indices, CurrentCameraTransformation));
        _totalMeshCount++;
    }

    void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => this.PushModelTransform(in matrix);

    /// <summary>
    /// Spans cannot be stored, so both are copied into arrays before taking the list-based path.
    /// </summary>
    public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices)
        => Shell(vertices.ToArray(), indices.ToArray());

    public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
    {
        // Only the list argument can be null here, so it is checked before the vertices are
        // copied.
        Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
        Shell(vertices.ToArray(), indices);
    }

    public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
    {
    }

    public void XLine(Position3D firstPoint, Position3D secondPoint)
    {
    }

    public void Ray(Position3D basePoint, Position3D throughPoint)
    {
    }

    public ProjectionGraphicParts GetProjectionGeometryResult()
        => new(_shellEntitiesInfos.MoveToConstant(), _totalMeshCount);

    public void SetCurrentTopInstance(
        InstanceId topInstanceId,
        PrecisionRange precisionRange,
        in TransformationMatrixStruct cameraTransformation)
    {
        // Starts a new group for this instance with an empty mesh list and appends it. All Shell
        // calls after this go into the new group.
        _currentShellEntitiesInfo = new ShellEntitiesInfo(topInstanceId, new List<TransformedMesh>(), precisionRange);
        _shellEntitiesInfos.Add(_currentShellEntitiesInfo);
        _cameraTransformation = cameraTransformation;
        // The camera has changed, so the cached combined transform must not be reused.
        _cachedCurrentCameraTransformation = default;
    }

    public void ResetGeometryAt(int index, in TransformationMatrixStruct cameraTransformation)
    {
        // The index must point at an existing group, from 0 to Count - 1.
        Guard.ThrowIf.Argument.OutOfRange(index, 0, _shellEntitiesInfos.Count - 1, nameof(index));
        _currentShellEntitiesInfo = _shellEntitiesInfos[index];
        // The old meshes are subtracted before clearing, so the total stays correct. For example,
        // a total of 10 with 3 meshes in this group becomes 7, and then the redraw adds the new
        // ones. The group keeps its instance id and precision range.
        _totalMeshCount -= _currentShellEntitiesInfo.Meshes.Count;
        _currentShellEntitiesInfo.Meshes.Clear();
        _cameraTransformation = cameraTransformation;
        _cachedCurrentCameraTransformation = default;
    }
}
