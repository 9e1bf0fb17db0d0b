/*
 * Wraps an IGiViewportGeometry so that every shell drawn through it is followed by an outline of
 * the view representation's 2D projection bounding box. All other drawing, transform and clip
 * calls go unchanged to the wrapped geometry, some after argument null checks. After each Shell
 * overload delegates, DrawBoundBox2D asks IProjectionBoundingBoxCalculator for the box of the
 * stored view representation and draws its four edges as world lines at Z = 0. The box does not
 * depend on the shell's vertices, so several shells in one draw produce the same rectangle each
 * time.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadViewEntities.Projection;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Meter = Prisarix.Common.InternationalSystemOfUnits.Meter;

namespace Eldeza.CadViewEntities.DebugDrawing;

internal sealed class GiViewportGeometryWithShellBoundingBoxes : IGiViewportGeometry
{
    /// <summary>
    /// Receives both the forwarded calls and the rectangle's lines. The wrapper keeps no transform
    /// or clip state of its own, so matching pushes with pops is left to the wrapped geometry.
    /// </summary>
    private readonly IGiViewportGeometry _viewportGeometry;
    private readonly IViewRepresentation _viewRepresentation;
    private readonly IProjectionBoundingBoxCalculator _boundingBoxCalculator;

    public GiViewportGeometryWithShellBoundingBoxes(IGiViewportGeometry viewportGeometry, IViewRepresentation viewRepresentation, IProjectionBoundingBoxCalculator boundingBoxCalculator)
    {
        ThrowIf.Argument.IsNull(boundingBoxCalculator);
        ThrowIf.Argument.IsNull(viewRepresentation);
        ThrowIf.Argument.IsNull(viewportGeometry);
        _viewportGeometry = viewportGeometry;
        _viewRepresentation = viewRepresentation;
        _boundingBoxCalculator = boundingBoxCalculator;
    }

    public TransformationMatrixStruct GetModelToWorldTransform() => _viewportGeometry.GetModelToWorldTransform();

    public TransformationMatrixStruct GetWorldToModelTransform() => _viewportGeometry.GetWorldToModelTransform();

    public void PushModelTransform(in TransformationMatrixStruct matrix) => _viewportGeometry.PushModelTransform(in matrix);

    public void PushModelTransform(Vector3 normal) => _viewportGeometry.PushModelTransform(normal);

    public void PopModelTransform() => _viewportGeometry.PopModelTransform();

    public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox) => _viewportGeometry.PushPlanarClipBoundaryScoped(clipBox);

    public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ)
    {
        // ReadOnlyList is checked as a struct, so a default, uninitialized instance is rejected
        // here instead of a null.
        ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid);
        return _viewportGeometry.PushPrismClipBoundaryScoped(baseContour, minZ, maxZ);
    }

    public void Circle(Position3D center, Length radius, Vector3 normal)
    {
        ThrowIf.Argument.IsNull(radius);
        _viewportGeometry.Circle(center, radius, normal);
    }

    public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint) => _viewportGeometry.Circle(firstPoint, secondPoint, thirdPoint);

    public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
    {
        ThrowIf.Argument.IsNull(radius);
        _viewportGeometry.CircularArc(center, radius, normal, startVector, sweepAngle, arcType);
    }

    public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType) => _viewportGeometry.CircularArc(firstPoint, secondPoint, thirdPoint, arcType);

    public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
    {
        ThrowIf.Argument.IsNull(vertices);
        _viewportGeometry.Polyline(vertices, normal);
    }

    public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal) => _viewportGeometry.Polyline(vertices, normal);

    public void Line(Position3D start, Position3D end, Vector3 normal) => _viewportGeometry.Line(start, end, normal);

    public void WorldLine(Position3D first, Position3D second) => _viewportGeometry.WorldLine(first, second);

    public void Polygon(IReadOnlyList<Position3D> vertices)
    {
        ThrowIf.Argument.IsNull(vertices);
        _viewportGeometry.Polygon(vertices);
    }

    public void Polygon(ReadOnlySpan<Position3D> vertices) => _viewportGeometry.Polygon(vertices);

    private void DrawBoundBox2D()
    {
        // Recomputed on every call with CancellationToken.None. The calculation cannot be
        // cancelled from here, and its cost is paid once per shell.
        var boundingBox2D = _boundingBoxCalculator.CalculateBoundingBox2D(_viewRepresentation, CancellationToken.None);
        // A box reported as none draws nothing, so the shell is left without an outline.
        if (boundingBox2D.IsNone()) return;
        // Corners lie on Z = 0 and are joined in order around the box. For example, Min (0,0) and
        // Max (3,2) give the closed loop (0,0)→(0,2)→(3,2)→(3,0)→(0,0).
        var bottomLeft = new Position3D(boundingBox2D.Min.X, boundingBox2D.Min.Y, Meter.Zero);
        var topLeft = new Position3D(boundingBox2D.Min.X, boundingBox2D.Max.Y, Meter.Zero);
        var topRight = new Position3D(boundingBox2D.Max.X, boundingBox2D.Max.Y, Meter.Zero);
        var bottomRight = new Position3D(boundingBox2D.Max.X, boundingBox2D.Min.Y, Meter.Zero);
        _viewportGeometry.WorldLine(bottomLeft, topLeft);
        _viewportGeometry.WorldLine(topLeft, topRight);
        _viewportGeometry.WorldLine(topRight, bottomRight);
        _viewportGeometry.WorldLine(bottomRight, bottomLeft);
    }

    /// <summary>
    /// Every overload draws the shell first and the box lines after it. The span overloads need no
    /// null check because spans cannot be null.
    /// </summary>
    public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        ThrowIf.Argument.IsNull(vertices);
        ThrowIf.Argument.IsNull(indices);
        _viewportGeometry.Shell(vertices, indices);
        DrawBoundBox2D();
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices)
    {
        _viewportGeometry.Shell(vertices, indices);
        DrawBoundBox2D();
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
    {
        ThrowIf.Argument.IsNull(indices);
        _viewportGeometry.Shell(vertices, indices);
        DrawBoundBox2D();
    }

    public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
    {
        ThrowIf.Argument.IsNull(text);
        ThrowIf.Argument.IsNull(height);
        _viewportGeometry.Text(position, normal, direction, height, width, oblique, text);
    }

    public void XLine(Position3D firstPoint, Position3D secondPoint) => _viewportGeometry.XLine(firstPoint, secondPoint);

    public void Ray(Position3D basePoint, Position3D throughPoint) => _viewportGeometry.Ray(basePoint, throughPoint);
}
