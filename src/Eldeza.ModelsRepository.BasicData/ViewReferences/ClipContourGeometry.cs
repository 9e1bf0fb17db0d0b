using Eldeza.ModelsRepository.BasicData.Resources;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;
/// <summary>
///     Contains utility methods for working with view clip contour geometry.
/// </summary>
public static class ClipContourGeometry
{
    /// <summary>
    /// A closed polygon needs at least three corners to enclose an area; CanRemoveVertex also
    /// relies on this bound.
    /// </summary>
    internal const int MinVertexCount = 3;

    /// <summary>
    ///     Gets the height of the bottom plane of the contour.
    /// </summary>
    /// <param name="contour">
    ///     The contour to inspect.
    /// </param>
    /// <returns>
    ///     The height of the first point of the contour.
    /// </returns>
    public static Meter GetBottomZ(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");
        return contour[0].Z;
    }

    /// <summary>
    ///     Creates an equivalent contour normalized to its bottom plane.
    /// </summary>
    /// <param name="contour">
    ///     The contour to normalize.
    /// </param>
    /// <returns>
    ///     A list of points where every point height is equal to the height of the first point.
    /// </returns>
    public static ConstantList<Position3D> NormalizeToBottomPlane(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");

        Meter bottomZ = contour[0].Z;
        ConstantList<Position3D>.Builder normalizedContour = ConstantList.CreateBuilder<Position3D>(contour.Count);

        foreach (Position3D point in contour)
        {
            normalizedContour.Add(new Position3D(point.X, point.Y, bottomZ));
        }

        return normalizedContour.MoveToConstant();
    }

    internal static bool HasEnoughVertices(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        return contour.Count >= MinVertexCount;
    }

    internal static bool IsDegenerate(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);

        int vertexCount = contour.Count;
        if (vertexCount < MinVertexCount)
        {
            return true;
        }

        // Measuring from the first vertex keeps the cross products small, which limits rounding
        // for contours far from the origin; the total equals twice the signed area, so the
        // tolerance is two epsilons.
        Position3D origin = contour[0];
        SquareMeter signedArea = SquareMeter.Zero;

        for (int i = 0; i < vertexCount; i++)
        {
            Position3D p1 = contour[i];
            Position3D p2 = contour[(i + 1) % vertexCount];
            // Shoelace term: for a unit square from (0,0) the terms sum to 2, twice its area of 1.
            signedArea += (p1.X - origin.X) * (p2.Y - origin.Y)
                - (p2.X - origin.X) * (p1.Y - origin.Y);
        }

        return SquareMeter.Abs(signedArea).LessThanOrEqual(
            SquareMeter.Epsilon + SquareMeter.Epsilon,
            SquareMeter.Zero);
    }

    /// <summary>
    ///     Determines whether a contour has enough points, non-zero edges, no self-intersections and a non-zero area.
    /// </summary>
    /// <param name="contour">
    ///     The contour to validate. The Z coordinate is ignored.
    /// </param>
    /// <returns>
    ///     <c>true</c> if the contour is valid; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsValidContour(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        return !TryGetContourValidationError(contour, out _);
    }

    /// <summary>
    ///     Tries to get the first validation error of a contour.
    /// </summary>
    /// <param name="contour">
    ///     The contour to validate. The Z coordinate is ignored.
    /// </param>
    /// <param name="error">
    ///     The first validation error, if any.
    /// </param>
    /// <returns>
    ///     <c>true</c> if the contour is invalid; otherwise, <c>false</c>.
    /// </returns>
    public static bool TryGetContourValidationError(ReadOnlyList<Position3D> contour,
        out ClipContourValidationError error)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);

        // Checks run from cheapest and most basic to most costly, and only the first failure is
        // reported; later checks assume three vertices and no zero-length edges.
        if (!HasEnoughVertices(contour))
        {
            error = ClipContourValidationError.TooFewVertices;
            return true;
        }

        if (HasZeroLengthEdges(contour))
        {
            error = ClipContourValidationError.ZeroLengthEdge;
            return true;
        }

        if (HasSelfIntersections(contour))
        {
            error = ClipContourValidationError.SelfIntersecting;
            return true;
        }

        if (IsDegenerate(contour))
        {
            error = ClipContourValidationError.Degenerate;
            return true;
        }

        // On success the out value is only a placeholder and must not be read.
        error = ClipContourValidationError.TooFewVertices;
        return false;
    }

    /// <summary>
    ///     Gets the axis-aligned bounding box of the XY projection of the contour.
    /// </summary>
    /// <param name="contour">
    ///     The contour to inspect. The Z coordinate is ignored.
    /// </param>
    /// <returns>
    ///     An axis-aligned bounding box of the XY projection of the contour.
    /// </returns>
    public static BoundingBox2D GetContourBounds(ReadOnlyList<Position3D> contour)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");

        BoundingBox2D.ValueBuilder bounds = new();

        foreach (Position3D point in contour)
        {
            bounds.AddPoint(point.WithoutZCoordinate());
        }

        return bounds.Build();
    }

    private static bool HasZeroLengthEdges(ReadOnlyList<Position3D> contour)
    {
        int vertexCount = contour.Count;

        for (int i = 0; i < vertexCount; i++)
        {
            Position3D start = contour[i];
            Position2D startPoint = start.WithoutZCoordinate();
            // The modulo closes the polygon, so the edge from the last vertex back to the first is
            // checked too.
            Position3D end = contour[(i + 1) % vertexCount];
            if (startPoint.DistanceTo(end.WithoutZCoordinate()).LessThanOrEqual(
                    Distance.Epsilon,
                    Distance.Zero))
            {
                return true;
            }
        }

        return false;
    }

    private static bool HasSelfIntersections(ReadOnlyList<Position3D> contour)
    {
        int vertexCount = contour.Count;

        for (int i = 0; i < vertexCount; i++)
        {
            for (int j = i + 1; j < vertexCount; j++)
            {
                // Edges sharing a vertex always touch there, so adjacent pairs are skipped,
                // including the first and last edge, which meet at vertex zero.
                if (j == i + 1 || (i == 0 && j == vertexCount - 1))
                {
                    continue;
                }

                if (SegmentsIntersect(
                        contour[i],
                        contour[(i + 1) % vertexCount],
                        contour[j],
                        contour[(j + 1) % vertexCount]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool SegmentsIntersect(
        Position3D firstStart,
        Position3D firstEnd,
        Position3D secondStart,
        Position3D secondEnd)
    {
        // Each sign says on which side of one segment an endpoint of the other lies; the segments
        // cross properly when both pairs straddle.
        int d1 = CrossSign(secondStart, secondEnd, firstStart);
        int d2 = CrossSign(secondStart, secondEnd, firstEnd);
        int d3 = CrossSign(firstStart, firstEnd, secondStart);
        int d4 = CrossSign(firstStart, firstEnd, secondEnd);

        if (d1 * d2 < 0 && d3 * d4 < 0)
        {
            return true;
        }

        // Collinear or touching cases: an endpoint lying on the other segment counts as an
        // intersection, so T-contacts and overlaps are rejected.
        return (d1 == 0 && IsOnSegment(secondStart, secondEnd, firstStart))
            || (d2 == 0 && IsOnSegment(secondStart, secondEnd, firstEnd))
            || (d3 == 0 && IsOnSegment(firstStart, firstEnd, secondStart))
            || (d4 == 0 && IsOnSegment(firstStart, firstEnd, secondEnd));
    }

    private static int CrossSign(Position3D lineStart, Position3D lineEnd, Position3D point)
    {
        SquareMeter cross =
            (lineEnd.X - lineStart.X) * (point.Y - lineStart.Y)
            - (lineEnd.Y - lineStart.Y) * (point.X - lineStart.X);

        // Near-zero cross products are treated as collinear so floating-point noise does not flip
        // the sign.
        if (SquareMeter.Abs(cross).LessThanOrEqual(SquareMeter.Epsilon, SquareMeter.Zero))
        {
            return 0;
        }

        return cross.GreaterThan(SquareMeter.Zero, SquareMeter.Zero) ? 1 : -1;
    }

    private static bool IsOnSegment(Position3D segmentStart, Position3D segmentEnd, Position3D point)
    {
        // Only called when the point is already collinear, so a bounding-box test is enough to
        // tell whether it lies within the segment.
        BoundingBox2D bounds = BoundingBox2D.Create(
            segmentStart.WithoutZCoordinate(),
            segmentEnd.WithoutZCoordinate());
        return bounds.IsInside(point.WithoutZCoordinate());
    }
}
