/*
 * Wraps an IGiViewportGeometry so that each shell drawn through it is followed by debug lines for
 * its triangle normals, while all other calls pass through unchanged. Every Shell overload first
 * draws the shell on the wrapped geometry, then walks its index list in triples as triangles. For
 * each triangle, the configurator's winding setting selects counterclockwise normals, clockwise
 * (inverted) normals or both, each in its own color set on a traits cookie. CalculateNormalLength
 * turns an area into a length using the constructor's scale factor and the configurator's
 * magnitude multiplier, bounded by a small minimum and the area's own size.
 */
using Eldeza.CadCommands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Meter = Prisarix.Common.InternationalSystemOfUnits.Meter;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;

namespace Eldeza.CadViewEntities.DebugDrawing;

internal sealed partial class GiViewportGeometryWithShellNormals : IGiViewportGeometry
{
    /// <summary>
    /// Starting length of 5 m before scaling, further capped by the area-based maximum.
    /// </summary>
    private static readonly Meter BaseNormalLength = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(5.0);
    /// <summary>
    /// 5 mm. It is the floor of the max length and the ceiling of the min length, so the min length
    /// never exceeds the max length.
    /// </summary>
    private static readonly Meter BaseMinNormalLength = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(5E-3);
    private readonly IGiViewportGeometry _worldGeometry;
    private readonly IGiSubEntityTraits _subEntityTraits;
    private readonly IConcurrentDebugDrawingConfigurator _debugDrawingConfigurator;
    /// <summary>
    /// Fixed RGB components with ColorMode.ByColor, set once in the constructor.
    /// </summary>
    private readonly Color _counterClockwiseWindingOrderNormalColor;
    private readonly Color _clockwiseWindingOrderNormalColor;
    /// <summary>
    /// Scale factor, as computed by ConcurrentGiViewportGeometryDebugDecoratorShellNormals from
    /// pixels per meter over the DWG scale. A larger value shortens the normals. Zero is rejected
    /// in the constructor because the value ends up as a divisor.
    /// </summary>
    private readonly double _baseNormalLengthScale;

    public GiViewportGeometryWithShellNormals(IGiViewportGeometry worldGeometry, IGiSubEntityTraits subEntityTraits, IConcurrentDebugDrawingConfigurator debugDrawingConfigurator, double normalLengthScale)
    {
        ThrowIf.Argument.IsNull(debugDrawingConfigurator);
        ThrowIf.Argument.IsNull(subEntityTraits);
        ThrowIf.Argument.IsNull(worldGeometry);
        ThrowIf.Argument.IsZero(normalLengthScale);

        _worldGeometry = worldGeometry;
        _subEntityTraits = subEntityTraits;
        _debugDrawingConfigurator = debugDrawingConfigurator;
        _baseNormalLengthScale = normalLengthScale;
        _counterClockwiseWindingOrderNormalColor = new Color(0, 255, 255, ColorMode.ByColor);
        _clockwiseWindingOrderNormalColor = new Color(255, 0, 255, ColorMode.ByColor);
    }

    public TransformationMatrixStruct GetModelToWorldTransform() => _worldGeometry.GetModelToWorldTransform();

    public TransformationMatrixStruct GetWorldToModelTransform() => _worldGeometry.GetWorldToModelTransform();

    public void PushModelTransform(in TransformationMatrixStruct matrix) => _worldGeometry.PushModelTransform(in matrix);

    public void PushModelTransform(Vector3 normal) => _worldGeometry.PushModelTransform(normal);

    public void PopModelTransform() => _worldGeometry.PopModelTransform();

    public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox) => _worldGeometry.PushPlanarClipBoundaryScoped(clipBox);

    public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ)
    {
        ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid);
        return _worldGeometry.PushPrismClipBoundaryScoped(baseContour, minZ, maxZ);
    }

    public void Circle(Position3D center, Length radius, Vector3 normal)
    {
        ThrowIf.Argument.IsNull(radius);
        _worldGeometry.Circle(center, radius, normal);
    }

    public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint) => _worldGeometry.Circle(firstPoint, secondPoint, thirdPoint);

    public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
    {
        ThrowIf.Argument.IsNull(radius);
        _worldGeometry.CircularArc(center, radius, normal, startVector, sweepAngle, arcType);
    }

    public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType) => _worldGeometry.CircularArc(firstPoint, secondPoint, thirdPoint, arcType);

    public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
    {
        ThrowIf.Argument.IsNull(vertices);
        _worldGeometry.Polyline(vertices, normal);
    }

    public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal) => _worldGeometry.Polyline(vertices, normal);

    public void Line(Position3D start, Position3D end, Vector3 normal) => _worldGeometry.Line(start, end, normal);

    public void WorldLine(Position3D first, Position3D second) => _worldGeometry.WorldLine(first, second);

    public void Polygon(IReadOnlyList<Position3D> vertices)
    {
        ThrowIf.Argument.IsNull(vertices);
        _worldGeometry.Polygon(vertices);
    }

    public void Polygon(ReadOnlySpan<Position3D> vertices) => _worldGeometry.Polygon(vertices);

    /// <summary>
    /// The shell is drawn before its normals, so the normal lines are emitted after the shell
    /// geometry. The span overloads hand their spans to DrawNormals as they are.
    /// </summary>
    public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        ThrowIf.Argument.IsNull(indices);
        ThrowIf.Argument.IsNull(vertices);
        _worldGeometry.Shell(vertices, indices);
        DrawNormals(vertices, indices);
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices)
    {
        _worldGeometry.Shell(vertices, indices);
        DrawNormals(vertices, indices);
    }

    public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
    {
        ThrowIf.Argument.IsNull(indices);
        _worldGeometry.Shell(vertices, indices);
        DrawNormals(vertices, indices);
    }

    public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
    {
        ThrowIf.Argument.IsNull(height);
        ThrowIf.Argument.IsNull(text);
        _worldGeometry.Text(position, normal, direction, height, width, oblique, text);
    }

    public void XLine(Position3D firstPoint, Position3D secondPoint) => _worldGeometry.XLine(firstPoint, secondPoint);

    public void Ray(Position3D basePoint, Position3D throughPoint) => _worldGeometry.Ray(basePoint, throughPoint);

    private void DrawNormals(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        // One traits cookie serves all triangles of the shell and is disposed when DrawNormals
        // returns.
        using var traits = _subEntityTraits.NewTraits();
        // Indices are taken three at a time, so their count must be a whole number of triples;
        // otherwise indices[i + 1] or indices[i + 2] is read past the end. Every index must also
        // be valid for vertices.
        for (var i = 0; i < indices.Count; i += 3)
            DrawTriangleNormals(traits, vertices[indices[i]], vertices[indices[i + 1]], vertices[indices[i + 2]]);
    }

    private void DrawTriangleNormals(GiSubEntityTraitsCookie traits, in Position3D p0, in Position3D p1, in Position3D p2)
    {
        // The winding setting is read for each triangle. With both flags set, a triangle gets two
        // normals, one per color; with neither flag, it gets none.
        var winding = _debugDrawingConfigurator.NormalDrawingSettings.WindingOrderForNormal;
        if (winding.HasFlag(WindingOrderForNormal.CounterClockwise))
        {
            traits.SetColor(_counterClockwiseWindingOrderNormalColor);
            DrawTriangleNormal(p0, p1, p2, inverted: false);
        }

        if (winding.HasFlag(WindingOrderForNormal.Clockwise))
        {
            traits.SetColor(_clockwiseWindingOrderNormalColor);
            DrawTriangleNormal(p0, p1, p2, inverted: true);
        }
    }

    /// <summary>
    /// Using unit edges means the cross product's length is only the sine of the angle between
    /// them. Parallel edges give a zero cross product, which is returned as Vector3.Zero instead of
    /// being normalized.
    /// </summary>
    private static Vector3 GetNormalizedNormalVector(Vector3 edge0, Vector3 edge1)
    {
        var edge0Unit = edge0.Normalize();
        var edge1Unit = edge1.Normalize();
        var normalUnit = edge0Unit.CrossProduct(ref edge1Unit);
        if (normalUnit.IsZero())
            return Vector3.Zero;
        return normalUnit.Normalize();
    }

    /// <summary>
    /// Takes s = √area as a linear size in meters. Then min = min(5 mm, s), max = max(5 mm, s), and
    /// divisor = max(factor·s, factor). Example: area 4 m² and factor 4 give s = 2, min 5 mm, max 2
    /// m and divisor 8. ScaleNormalLength then gives min(5 m, 2 m) / 8 = 0.25 m, which lies inside
    /// the bounds and is multiplied by the multiplier.
    /// </summary>
    private Meter CalculateNormalLength(double area)
    {
        var areaBasedScale = Math.Sqrt(area);
        var minNormalLength = CalculateMinNormalLength(areaBasedScale);
        var maxNormalLength = CalculateMaxNormalLength(areaBasedScale);
        var normalLengthScale = CalculateNormalLengthScale(areaBasedScale);
        return ScaleNormalLength(minNormalLength, maxNormalLength, normalLengthScale);
    }

    /// <summary>
    /// Small areas hit the floor. Area 0.0001 m² with factor 4 gives s = 0.01, bounds 5 mm to 10 mm
    /// and divisor 4. So 10 mm / 4 = 2.5 mm is bounded up to 5 mm before the multiplier is applied.
    /// </summary>
    private Meter ScaleNormalLength(Meter minNormalLength, Meter maxNormalLength, double normalLengthScale)
    {
        ThrowIf.Argument.IsZero(normalLengthScale);
        var normalLength = Meter.Min(BaseNormalLength, maxNormalLength);
        normalLength /= normalLengthScale;
        normalLength = Clamp(normalLength, minNormalLength, maxNormalLength);
        return normalLength * _debugDrawingConfigurator.NormalDrawingSettings.NormalMagnitudeMultiplier;
    }

    /// <summary>
    /// With a positive factor, the divisor stays at the factor for s below 1 (areas under 1 m²) and
    /// grows in proportion to s above that.
    /// </summary>
    private double CalculateNormalLengthScale(double areaBasedScale) => Math.Max(_baseNormalLengthScale * areaBasedScale, _baseNormalLengthScale);

    private static Meter CalculateMaxNormalLength(double areaBasedScale)
    {
        var areaBasedMaxNormalLength = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(areaBasedScale);
        return Meter.Max(BaseMinNormalLength, areaBasedMaxNormalLength);
    }

    private static Meter CalculateMinNormalLength(double areaBasedScale)
    {
        var areaBasedMinNormalLength = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(areaBasedScale);
        return Meter.Min(BaseMinNormalLength, areaBasedMinNormalLength);
    }
}
