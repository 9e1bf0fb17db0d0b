/*
 * Wraps a CAD geometry sink so that every primitive it draws carries one fixed highlight color and
 * transparency. The constructor converts the color once, and the object keeps it for its whole
 * life. Each drawing method opens a new sub-entity traits cookie through SetColor, sets the color
 * and transparency on it, forwards the call to the wrapped geometry and disposes the cookie when
 * the method returns. Transform, clip and transform-query methods pass straight through without
 * touching traits, so callers push and pop model transforms on the wrapped geometry exactly as
 * they would without the wrapper.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.DrawReplacement;

internal sealed class ElementHighlightGiGeometry : IGiWorldGeometry, IGiGeometry, IGiViewportGeometry
{
    /// <summary>
    /// Every forwarded call lands here. The same wrapper serves both world and viewport drawing, so
    /// the field is typed as the shared IGiGeometry.
    /// </summary>
    private readonly IGiGeometry _giWorldGeometry;
    /// <summary>
    /// The caller supplies this alongside the geometry, and SetColor opens a fresh cookie on it for
    /// each primitive.
    /// </summary>
    private readonly IGiSubEntityTraits _subEntityTraits;
    private readonly Prisarix.CadInterop.Objects.Primitives.Color _color;
    private readonly Transparency _transparency;


    public ElementHighlightGiGeometry(IGiGeometry giWorldGeometry, IGiSubEntityTraits subEntityTraits, Eldeza.CommonValueObjects.Color color)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldGeometry);
        Guard.ThrowIf.Argument.IsNull(subEntityTraits);
        Guard.ThrowIf.Argument.IsNull(color);

        _giWorldGeometry = giWorldGeometry;
        _subEntityTraits = subEntityTraits;

        (Prisarix.CadInterop.Objects.Primitives.Color cadColor, Transparency transparency) = color.ToCadColor();
        // The color is converted once, so each primitive reuses the same pair; for a by-layer
        // model color both values are by-layer.
        _color = cadColor;
        _transparency = transparency;
    }


    public TransformationMatrixStruct GetModelToWorldTransform() => _giWorldGeometry.GetModelToWorldTransform();


    public TransformationMatrixStruct GetWorldToModelTransform() => _giWorldGeometry.GetWorldToModelTransform();


    public void PushModelTransform(Vector3 normal) => _giWorldGeometry.PushModelTransform(normal);


    public void PushModelTransform(in TransformationMatrixStruct matrix) => _giWorldGeometry.PushModelTransform(in matrix);


    public void PopModelTransform() => _giWorldGeometry.PopModelTransform();


    /// <summary>
    /// The scope object comes back from the wrapped geometry unchanged, so disposing it is the
    /// caller's job, and no traits cookie is opened for the clip.
    /// </summary>
    public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox)
    {
        return _giWorldGeometry.PushPlanarClipBoundaryScoped(clipBox);
    }


    public IDisposable PushPrismClipBoundaryScoped(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Position3D> baseContour, Prisarix.Common.InternationalSystemOfUnits.Meter minZ, Prisarix.Common.InternationalSystemOfUnits.Meter maxZ)
    {
        // Rejects a default-constructed list before it reaches the wrapped geometry; the contour
        // itself is passed on as given.
        Guard.ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid);

        return _giWorldGeometry.PushPrismClipBoundaryScoped(baseContour, minZ, maxZ);
    }


    public void Circle(Position3D center, Length radius, Vector3 normal)
    {
        // The null checks run before SetColor, so a rejected argument never opens a traits cookie.
        Guard.ThrowIf.Argument.IsNull(radius);

        // The cookie stays undisposed until the forwarded call returns, so the circle is drawn
        // while the highlight color and transparency are set on it.
        using var _ = SetColor();
        _giWorldGeometry.Circle(center, radius, normal);
    }


    public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint)
    {
        using var _ = SetColor();
        _giWorldGeometry.Circle(firstPoint, secondPoint, thirdPoint);
    }


    public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
    {
        Guard.ThrowIf.Argument.IsNull(radius);

        using var _ = SetColor();
        _giWorldGeometry.CircularArc(center, radius, normal, startVector, sweepAngle, arcType);
    }


    public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType)
    {
        using var _ = SetColor();
        _giWorldGeometry.CircularArc(firstPoint, secondPoint, thirdPoint, arcType);
    }


    public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);

        using var _ = SetColor();
        _giWorldGeometry.Polyline(vertices, normal);
    }


    /// <summary>
    /// A span cannot be null, so the span overloads have nothing to check and go straight to
    /// SetColor.
    /// </summary>
    public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal)
    {
        using var _ = SetColor();
        _giWorldGeometry.Polyline(vertices, normal);
    }


    public void Line(Position3D start, Position3D end, Vector3 normal)
    {
        using var _ = SetColor();
        _giWorldGeometry.Line(start, end, normal);
    }


    public void WorldLine(Position3D first, Position3D second)
    {
        using var _ = SetColor();
        _giWorldGeometry.WorldLine(first, second);
    }


    public void Polygon(IReadOnlyList<Position3D> vertices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);

        using var _ = SetColor();
        _giWorldGeometry.Polygon(vertices);
    }


    public void Polygon(ReadOnlySpan<Position3D> vertices)
    {
        using var _ = SetColor();
        _giWorldGeometry.Polygon(vertices);
    }


    public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(indices);

        using var _ = SetColor();
        _giWorldGeometry.Shell(vertices, indices);
    }


    public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices)
    {
        using var _ = SetColor();
        _giWorldGeometry.Shell(vertices, indices);
    }


    /// <summary>
    /// In this mixed overload only the index list can be null, so only the index list is checked.
    /// </summary>
    public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(indices);

        using var _ = SetColor();
        _giWorldGeometry.Shell(vertices, indices);
    }


    public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
    {
        // Only height and text are checked; width, oblique and the vectors are forwarded as given.
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(text);

        using var _ = SetColor();
        _giWorldGeometry.Text(position, normal, direction, height, width, oblique, text);
    }


    public void XLine(Position3D firstPoint, Position3D secondPoint)
    {
        using var _ = SetColor();
        _giWorldGeometry.XLine(firstPoint, secondPoint);
    }


    public void Ray(Position3D basePoint, Position3D throughPoint)
    {
        using var _ = SetColor();
        _giWorldGeometry.Ray(basePoint, throughPoint);
    }


    /// <summary>
    /// Builds a new traits cookie on every call and returns it undisposed; each caller owns it and
    /// disposes it with a using declaration after its draw call.
    /// </summary>
    private GiSubEntityTraitsCookie SetColor()
    {
        GiSubEntityTraitsCookie cookie = _subEntityTraits.NewTraits();
        cookie.SetColor(_color);
        cookie.SetTransparency(_transparency);
        return cookie;
    }


    /// <summary>
    /// Routes calls made through the IGiGeometry interface to the public overload, so both entry
    /// points reach the wrapped geometry the same way.
    /// </summary>
    void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => PushModelTransform(in matrix);
}
