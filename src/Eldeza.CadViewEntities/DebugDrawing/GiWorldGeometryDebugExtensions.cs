/*
 * Extension methods that draw debug axis arrows on world geometry. Each axis method opens a new
 * traits cookie, gives it a color and draws an arrow along a unit axis with the given length.
 * DrawLocalCoordinateSystem draws X, Y and Z in that order.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.DebugDrawing;

public static partial class GiWorldGeometryDebugExtensions
{
    /// <summary>
    /// Default arrow length for every method here, in the geometry's own drawing units.
    /// </summary>
    private const double DefaultAxisLength = 0.25;

    public static void DrawLocalCoordinateSystem(
        this IGiWorldGeometry geometry,
        IGiSubEntityTraits traits,
        double length = DefaultAxisLength)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        Guard.ThrowIf.Argument.IsNull(traits, nameof(traits));

        // Each axis call opens its own traits cookie, so the three arrows get separate colors.
        geometry.DrawXAxis(traits, length);
        geometry.DrawYAxis(traits, length);
        geometry.DrawZAxis(traits, length);
    }

    public static void DrawXAxis(
        this IGiWorldGeometry geometry,
        IGiSubEntityTraits traits,
        double length = DefaultAxisLength)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        Guard.ThrowIf.Argument.IsNull(traits, nameof(traits));

        using GiSubEntityTraitsCookie _ = traits.NewTraits();

        // The color goes on the cookie opened above, which lives until the method returns. Red
        // (255, 0, 0) marks X.
        _.SetColor(new Color(255, 0, 0, ColorMode.ByColor));

        // The in keyword passes the static axis vector by read-only reference.
        geometry.DrawArrow(in SpaceVector.XAxis, length);
    }

    public static void DrawYAxis(
        this IGiWorldGeometry geometry,
        IGiSubEntityTraits traits,
        double length = DefaultAxisLength)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        Guard.ThrowIf.Argument.IsNull(traits, nameof(traits));

        using GiSubEntityTraitsCookie _ = traits.NewTraits();

        // Green marks Y.
        _.SetColor(new Color(0, 255, 0, ColorMode.ByColor));

        geometry.DrawArrow(in SpaceVector.YAxis, length);
    }

    public static void DrawZAxis(
        this IGiWorldGeometry geometry,
        IGiSubEntityTraits traits,
        double length = DefaultAxisLength)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        Guard.ThrowIf.Argument.IsNull(traits, nameof(traits));

        using GiSubEntityTraitsCookie _ = traits.NewTraits();

        // Blue marks Z.
        _.SetColor(new Color(0, 0, 255, ColorMode.ByColor));

        geometry.DrawArrow(in SpaceVector.ZAxis, length);
    }
}
