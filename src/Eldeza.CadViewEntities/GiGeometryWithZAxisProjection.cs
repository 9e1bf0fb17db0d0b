/*
 * Wraps another IGiGeometry and routes every drawing call to it through a projection onto the Z
 * plane. Curves, lines, text, rays and polygons are drawn inside a scoped model transform from
 * UsingProjectionTransformation. Shells are replaced by outline polylines. These are first looked
 * up in a prebuilt projection keyed by mesh and current camera transformation. Otherwise they are
 * built by the isolated projection builder and cached per view in the projection provider. Model
 * transforms are tracked on a local stack that PopModelTransform unwinds, so pushes and pops must
 * be balanced.
 */
using System.Collections.Generic;
using Eldeza.CadGeometryConverters;
using Eldeza.Geometry;
using Eldeza.MeshDecimation;
using Eldeza.MeshGeometry;
using Eldeza.MeshGeometry.CollectionWrappers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Eldeza.Projection;
using Eldeza.Projection.InstanceToPlaneProjectionExtensions;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using IGiSubEntityTraits = Prisarix.CadInterop.Objects.Primitives.IGiSubEntityTraits;
using ObjectId = Prisarix.CadInterop.Objects.Primitives.ObjectId;

namespace Eldeza.CadViewEntities;

public abstract partial class GiGeometryWithZAxisProjection : IGiGeometry
{
    /// <summary>
    /// Model transforms pushed through this object, read back through CurrentTransformationMatrix.
    /// </summary>
    private readonly Stack<TransformationMatrixStruct> _matricesStack = new();
    private readonly TransformationMatrixStruct _cameraTransformation;
    private readonly IGiGeometry _geometry;
    private readonly IConcurrentIsolatedProjectionBuilder _isolatedProjectionBuilder;
    private readonly IConcurrentProjectionProvider _projectionProvider;
    private readonly IConcurrentParametricMeshesProvider _parametricMeshesProvider;
    /// <summary>
    /// Null unless the constructor received a draw kind for which IsRealObject is true.
    /// </summary>
    private readonly ProjectionWithPrecision? _topInstanceProjectionWithPrecision;
    private readonly ViewId _viewId;
    private readonly PrecisionRange _scenePrecision;

    private TransformationMatrixStruct CurrentTransformationMatrix
    {
        get
        {
            // TryPeek keeps an empty stack from throwing; with nothing pushed the current matrix
            // is Identity.
            return _matricesStack.TryPeek(out var result)
                ? result
                : TransformationMatrixStruct.Identity;
        }
    }

    protected GiGeometryWithZAxisProjection(
        IGiGeometry geometry,
        IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
        IConcurrentIsolatedProjectionBuilder isolatedProjectionBuilder,
        IConcurrentProjectionProvider projectionProvider,
        IConcurrentParametricMeshesProvider parametricMeshesProvider,
        InstanceId topInstanceId,
        EntityDrawKind entityDrawKind,
        PrecisionRange scenePrecision)
    {
        Guard.ThrowIf.Argument.IsNull(isolatedProjectionBuilder);
        Guard.ThrowIf.Argument.IsNull(projectionProvider);
        Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider);
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewData);
        Guard.ThrowIf.Argument.IsNull(geometry);
        _geometry = geometry;
        _isolatedProjectionBuilder = isolatedProjectionBuilder;
        _projectionProvider = projectionProvider;
        _parametricMeshesProvider = parametricMeshesProvider;
        _cameraTransformation = spaceDwgViewData.GetProjectionTransformationMatrix();
        _scenePrecision = scenePrecision;
        _viewId = new ViewId(spaceDwgViewData.Id);
        // The top-instance projection is fetched only for real objects; for other draw kinds the
        // field stays null.
        if (entityDrawKind.IsRealObject())
        {
            _topInstanceProjectionWithPrecision = _projectionProvider.GetTopInstanceProjectionWithPrecision(_viewId, topInstanceId);
        }
    }

    public TransformationMatrixStruct GetWorldToModelTransform()
    {
        // Computed on each call as the inverse of GetModelToWorldTransform; nothing is cached.
        return GetModelToWorldTransform().Inverse();
    }

    public void PushModelTransform(Vector3 normal)
    {
        // The normal is turned into a plane-to-world matrix and pushed like any other model
        // transform.
        var transformationMatrixStruct = normal.PlaneToWorld();
        PushModelTransform(transformationMatrixStruct);
    }

    public void PopModelTransform()
    {
        // Stack<T>.Pop throws InvalidOperationException when nothing was pushed, so each pop must
        // pair with an earlier push.
        _matricesStack.Pop();
    }

    /// <summary>
    /// Clipping is not applied: both clip-boundary methods return a shared no-op disposable, so
    /// disposing the scope has no effect.
    /// </summary>
    public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox)
    {
        return NoOpDisposable.Instance;
    }

    public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ)
    {
        return NoOpDisposable.Instance;
    }

    public void Circle(Position3D center, Length radius, Vector3 normal)
    {
        Guard.ThrowIf.Argument.IsNull(radius);
        // Each non-shell primitive is drawn inside the scope returned by
        // UsingProjectionTransformation, and that scope ends when the method returns and the
        // cookie is disposed.
        using var _ = UsingProjectionTransformation();
        _geometry.Circle(center, radius, normal);
    }

    public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.Circle(firstPoint, secondPoint, thirdPoint);
    }

    public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
    {
        Guard.ThrowIf.Argument.IsNull(radius);
        using var _ = UsingProjectionTransformation();
        _geometry.CircularArc(center, radius, normal, startVector, sweepAngle, arcType);
    }

    public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.CircularArc(firstPoint, secondPoint, thirdPoint, arcType);
    }

    public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        using var _ = UsingProjectionTransformation();
        _geometry.Polyline(vertices, normal);
    }

    public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.Polyline(vertices, normal);
    }

    public void Line(Position3D start, Position3D end, Vector3 normal)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.Line(start, end, normal);
    }

    public void WorldLine(Position3D first, Position3D second)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.WorldLine(first, second);
    }

    public void Polygon(IReadOnlyList<Position3D> vertices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        using var _ = UsingProjectionTransformation();
        _geometry.Polygon(vertices);
    }

    public void Polygon(ReadOnlySpan<Position3D> vertices)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.Polygon(vertices);
    }

    public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(indices);
        // Empty vertices or indices draw nothing and skip both the prebuilt lookup and the
        // projection cache.
        if (vertices.Count is 0 || indices.Count is 0)
        {
            return;
        }
        // A prebuilt projection is preferred; the builder runs only when no prebuilt entry matches
        // this mesh under the current camera transformation.
        if (TryDrawPrebuiltProjection(vertices, indices))
        {
            return;
        }
        DrawFallbackProjection(vertices, indices);
    }

    private void DrawFallbackProjection(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        var meshTransformer = CreateProjectingMeshTransformer();
        // The cache key holds the mesh and only the transformer's plane rotation, while
        // DrawProjection passes every polyline through the transformer on each draw, cache hit or
        // not.
        var key = new TransformedMesh(vertices, indices, (TransformationMatrixStruct)meshTransformer.PlaneRotation);
        // Projections are cached per view; on a miss the mesh is transformed, contoured into
        // polylines and stored, so the next shell with the same key reuses them.
        if (!_projectionProvider.TryGetIsolatedProjection(_viewId, key, out var projection))
        {
            // The transformed vertex buffer is disposed when the if block ends, after the builder
            // has used it.
            using var transformedMesh = meshTransformer.TransformMeshVertices(vertices);
            projection = _isolatedProjectionBuilder.BuildWithContouring(transformedMesh, indices);
            _projectionProvider.SetIsolatedProjection(_viewId, key, projection);
        }
        DrawProjection(projection, meshTransformer);
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices)
    {
        if (vertices.IsEmpty || indices.IsEmpty)
        {
            return;
        }
        // Span overloads copy into arrays so they can share the list-based path; checking
        // emptiness first avoids the copy when nothing would be drawn.
        Shell((IReadOnlyList<Position3D>)vertices.ToArray(), (IReadOnlyList<int>)indices.ToArray());
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(indices);
        if (vertices.IsEmpty || indices.Count is 0)
        {
            return;
        }
        Shell((IReadOnlyList<Position3D>)vertices.ToArray(), indices);
    }

    private bool TryDrawPrebuiltProjection(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        if (!TryGetAvailablePrebuiltProjection(out var prebuiltProjection))
        {
            return false;
        }
        // Unlike the fallback key, this key uses the full current camera transformation, so the
        // same mesh under a different camera misses.
        var key = new TransformedMesh(vertices, indices, CalculateCurrentCameraTransformation());
        if (!prebuiltProjection.TryGetValue(key, out var projection))
        {
            return false;
        }
        DrawPrebuiltProjection(projection);
        return true;
    }

    private ProjectingMeshTransformer CreateProjectingMeshTransformer()
    {
        var cameraTransformation = CalculateCurrentCameraTransformation();
        // The transformer maps vertices by the current camera transformation onto the Z projection
        // plane.
        return new ProjectingMeshTransformer(cameraTransformation.ToTransformationMatrix(), ZAxisProjection.Plane);
    }

    /// <summary>
    /// Polylines from the isolated projection are mapped back through the transformer before
    /// drawing, whereas DrawPrebuiltProjection draws vertices as stored.
    /// </summary>
    private void DrawProjection(ConstantList<Polyline3D> projection, ProjectingMeshTransformer meshTransformer)
    {
        foreach (var polyline in projection)
        {
            using var transformedPositions = meshTransformer.TransformPolyline(polyline);
            _geometry.Polyline(transformedPositions, ZAxisProjection.Plane.Normal);
        }
    }

    public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
    {
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(text);
        using var _ = UsingProjectionTransformation();
        _geometry.Text(position, normal, direction, height, width, oblique, text);
    }

    public void XLine(Position3D firstPoint, Position3D secondPoint)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.XLine(firstPoint, secondPoint);
    }

    public void Ray(Position3D basePoint, Position3D throughPoint)
    {
        using var _ = UsingProjectionTransformation();
        _geometry.Ray(basePoint, throughPoint);
    }

    /// <summary>
    /// The matrix from CalculateProjectionToZPlaneTransformation is pushed on the wrapped geometry,
    /// not on the local stack; the caller disposes the cookie to end it.
    /// </summary>
    internal PushModelTransformationCookie UsingProjectionTransformation()
    {
        var zPlaneTransformation = CalculateProjectionToZPlaneTransformation();
        return _geometry.UsingModelTransform(zPlaneTransformation);
    }

    internal PushModelTransformationCookie UsingTransformationWithoutZAxisTranslation()
    {
        var cameraTransformation = CalculateCurrentCameraTransformation();
        // Keeps the camera axes and the X and Y translation but zeroes Z; a translation of (5, 2,
        // 7) becomes (5, 2, 0).
        var cameraTransformationWithoutZAxisTranslation = new TransformationMatrixStruct(
            new Position3D(cameraTransformation.Translation.X, cameraTransformation.Translation.Y, Meter.Zero),
            cameraTransformation.XAxis(),
            cameraTransformation.YAxis(),
            cameraTransformation.ZAxis());
        return _geometry.UsingModelTransform(cameraTransformationWithoutZAxisTranslation);
    }

    /// <summary>
    /// Prebuilt polylines are drawn as stored, all with the Z plane normal.
    /// </summary>
    private void DrawPrebuiltProjection(ConstantList<Polyline3D> projection)
    {
        foreach (var polyline in projection)
        {
            _geometry.Polyline(polyline.Vertices, ZAxisProjection.Plane.Normal);
        }
    }
    
    /// <remarks>Ignoring pushing-popping matrixes. Prebuilt projections already contain the aggregated transformations</remarks>
    internal bool TryDrawParametricGraphicWithPrebuiltProjection(Guid partId)
    {
        // Returns false before drawing anything when there is no prebuilt projection or no meshes
        // are known for the part.
        if (!TryGetAvailablePrebuiltProjection(out var prebuiltProjection)
            || !_parametricMeshesProvider.TryGetMeshes(partId, out var parametricGraphicMeshes))
        {
            return false;
        }

        var transformation = CalculateCurrentCameraTransformation();
        foreach (var mesh in parametricGraphicMeshes.Meshes)
        {
            var key = new TransformedMesh(mesh.Vertices, mesh.Faces, transformation);
            if (!prebuiltProjection.TryGetValue(key, out var projection))
            {
                // A missing key returns false at once, after earlier meshes of the part have
                // already been drawn; a part whose mesh list is empty returns true with nothing
                // drawn.
                return false;
            }
            DrawPrebuiltProjection(projection);
        }
        return true;
    }

    /// <summary>
    /// The interface takes the matrix by in reference; this forwards it to the class's own
    /// PushModelTransform overload.
    /// </summary>
    void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix)
    {
        PushModelTransform(matrix);
    }
}
