using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview of a connection point while the points of its outline are picked, and the connection point they
/// build: its matrix at the outline's centre, the X axis along the outline's width and the Z axis (the normal) across
/// the picked points' plane. Until the last point is picked the preview joins the points so far; then it draws the
/// outline built. Written from its caller (Eldeza.CadProjectDemo.Commands's ConnectionPointCommandBase), the common part of the five shapes.
/// </summary>
public abstract class ConnectionPointJigRepresentationBase : JigRepresentationBase<ConnectionPointParameters>
{
    /// <summary>
    /// How many segments an elliptic outline is drawn with.
    /// </summary>
    private const int EllipseSegmentsCount = 64;

    protected ConnectionPointJigRepresentationBase(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry)
    {
    }

    /// <inheritdoc />
    public sealed override bool TryGetJigResult([MaybeNullWhen(false)] out ConnectionPointParameters result)
    {
        result = default;
        return Points.Count >= ExpectedPointsCount && TryBuild(Points, out result);
    }

    /// <inheritdoc />
    public override void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        if (!TryGetJigResult(out ConnectionPointParameters parameters))
        {
            // The points so far, the last one following the cursor.
            if (Points.Count > 1)
            {
                worldDraw.Geometry().Polyline(Points, Vector3.ZAxis);
            }

            return;
        }

        ReadOnlySpan<Position3D> outline = GetOutline(parameters);
        worldDraw.Geometry().Polygon(outline);
    }

    /// <summary>
    /// The connection point the picked points build; false when they build none (coinciding points, points on one
    /// line).
    /// </summary>
    protected abstract bool TryBuild(IReadOnlyList<Position3D> points, out ConnectionPointParameters result);

    /// <summary>
    /// The connection point of the given profile centred at <paramref name="center"/>, its width along
    /// <paramref name="widthDirection"/> and its height on the side of <paramref name="heightDirection"/>; false
    /// when either size is zero or the directions are parallel.
    /// </summary>
    protected static bool TryCreate(PipeProfileType profile, Position3D center, Vector3 widthDirection,
        Vector3 heightDirection, double width, double height, out ConnectionPointParameters result)
    {
        result = default;
        Vector3 normal = widthDirection.CrossProduct(heightDirection);
        double epsilon = Meter.Epsilon.ValueInMeter();
        if (width <= epsilon || height <= epsilon || normal.IsZero())
        {
            return false;
        }

        Vector3 xAxis = widthDirection.Normalize();
        Vector3 zAxis = normal.Normalize();
        var matrix = new TransformationMatrix(center, xAxis, zAxis.CrossProduct(xAxis), zAxis);
        result = new ConnectionPointParameters(matrix, profile, Length.CreateOrThrow(Meters(width)),
            Length.CreateOrThrow(Meters(height)), 0);
        return true;
    }

    /// <summary>
    /// The vector from one point to another, in meters.
    /// </summary>
    protected static Vector3 ToVector(in Position3D from, in Position3D to) =>
        new((to.X - from.X).ValueInMeter(), (to.Y - from.Y).ValueInMeter(), (to.Z - from.Z).ValueInMeter());

    /// <summary>
    /// The point moved by a vector in meters.
    /// </summary>
    protected static Position3D Offset(in Position3D position, in Vector3 offset) =>
        new(position.X + Meters(offset.X), position.Y + Meters(offset.Y), position.Z + Meters(offset.Z));

    /// <summary>
    /// The distance from a point to the line through <paramref name="lineStart"/> along the unit
    /// <paramref name="lineDirection"/>, in meters.
    /// </summary>
    protected static double DistanceToLine(in Position3D point, in Position3D lineStart, in Vector3 lineDirection) =>
        lineDirection.CrossProduct(ToVector(lineStart, point)).Length();

    /// <summary>
    /// The vector multiplied by a factor.
    /// </summary>
    protected static Vector3 Scale(in Vector3 vector, double factor) =>
        new(vector.X * factor, vector.Y * factor, vector.Z * factor);

    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// The outline of the connection point in its plane: the four corners of a rectangle, or points along an
    /// ellipse.
    /// </summary>
    private static Position3D[] GetOutline(in ConnectionPointParameters parameters)
    {
        double halfWidth = parameters.Width.Meter.ValueInMeter() / 2;
        double halfHeight = parameters.Height.Meter.ValueInMeter() / 2;
        TransformationMatrix matrix = parameters.Matrix;

        if (parameters.Profile == PipeProfileType.Rect)
        {
            return
            [
                matrix.Transform(Local(-halfWidth, -halfHeight)),
                matrix.Transform(Local(halfWidth, -halfHeight)),
                matrix.Transform(Local(halfWidth, halfHeight)),
                matrix.Transform(Local(-halfWidth, halfHeight))
            ];
        }

        var outline = new Position3D[EllipseSegmentsCount];
        for (var index = 0; index < EllipseSegmentsCount; index++)
        {
            double angle = 2 * Math.PI * index / EllipseSegmentsCount;
            outline[index] = matrix.Transform(Local(halfWidth * Math.Cos(angle), halfHeight * Math.Sin(angle)));
        }

        return outline;
    }

    private static Position3D Local(double x, double y) => new(Meters(x), Meters(y), Meter.Zero);
}
