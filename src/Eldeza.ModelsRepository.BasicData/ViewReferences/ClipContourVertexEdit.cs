using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
///     Provides stateless operations for editing a vertical contour (profile) of a clipping volume.
/// </summary>
/// <remarks>
///     All operations treat the contour as an ordered closed polygon in XY plane. When a vertex is added,
///     its Z coordinate is taken from the bottom plane of the contour.
/// </remarks>
public static class ClipContourVertexEdit
{
    /// <summary>
    ///     Inserts a new vertex into the contour at the nearest edge position.
    /// </summary>
    /// <param name="contour">
    ///     The source contour.
    /// </param>
    /// <param name="position">
    ///     The XY position of the new vertex. Z is ignored.
    /// </param>
    /// <returns>
    ///     A new contour with the vertex inserted after the nearest edge start vertex.
    /// </returns>
    public static ConstantList<Position3D> InsertAtNearestEdge(
        ReadOnlyList<Position3D> contour,
        Position3D position)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        Guard.ThrowIf.Precondition.Failed(!contour.IsEmpty, "Contour must not be empty.");
        // The nearest edge is searched in XY only; Z of the given position plays no part.
        int nearestEdgeStartIndex = FindNearestEdgeStartIndex(contour, position);
        // The new vertex takes the bottom-plane height of the first point, so the contour stays
        // flat if it was normalized.
        Position3D newVertex = new(position.X, position.Y, ClipContourGeometry.GetBottomZ(contour));
        ConstantList<Position3D>.Builder combinedContour =
            ConstantList.CreateBuilder<Position3D>(contour.Count + 1);

        for (int i = 0; i < contour.Count; i++)
        {
            combinedContour.Add(contour[i]);
            // Inserting right after the edge start places the vertex between the edge's two
            // endpoints; for the closing edge it is appended after the last vertex.
            if (i == nearestEdgeStartIndex)
            {
                combinedContour.Add(newVertex);
            }
        }

        return combinedContour.MoveToConstant();
    }

    /// <summary>
    ///     Tries to find the vertex with the specified XY position.
    /// </summary>
    /// <param name="contour">
    ///     The contour to search. The Z coordinate is ignored.
    /// </param>
    /// <param name="position">
    ///     The XY position to find.
    /// </param>
    /// <param name="index">
    ///     The index of the found vertex.
    /// </param>
    /// <returns>
    ///     <c>true</c> if a vertex was found; otherwise, <c>false</c>.
    /// </returns>
    public static bool TryFindVertexIndex(ReadOnlyList<Position3D> contour, Position3D position,
        out int index)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);

        Position2D target = position.WithoutZCoordinate();

        for (int i = 0; i < contour.Count; i++)
        {
            Position2D vertex = contour[i].WithoutZCoordinate();

            // Matching uses a tolerance, so the first vertex within Meter.Epsilon wins when
            // several are close.
            if (target.Equals(vertex, Meter.Epsilon))
            {
                index = i;
                return true;
            }
        }

        // Index is zero on failure and must not be used.
        index = 0;
        return false;
    }

    /// <summary>
    ///     Removes a vertex from a contour by index.
    /// </summary>
    /// <param name="contour">
    ///     The source contour.
    /// </param>
    /// <param name="index">
    ///     The index of the vertex to remove.
    /// </param>
    /// <returns>
    ///     A new contour without the specified vertex.
    /// </returns>
    public static ConstantList<Position3D> RemoveVertex(ReadOnlyList<Position3D> contour, int index)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid);
        ConstantList<Position3D>.Builder newContour = ConstantList.CreateBuilder<Position3D>(contour.AsEnumerable());
        // No bound check here; callers should consult CanRemoveVertex so the result keeps at least
        // three vertices.
        newContour.RemoveAt(index);
        return newContour.MoveToConstant();
    }

    /// <summary>
    ///     Determines whether a contour with the specified number of vertices can lose a vertex.
    /// </summary>
    /// <param name="vertexCount">
    ///     The number of vertices in the contour.
    /// </param>
    /// <returns>
    ///     <c>true</c> if a vertex can be removed; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanRemoveVertex(int vertexCount)
    {
        return vertexCount > ClipContourGeometry.MinVertexCount;
    }

    private static int FindNearestEdgeStartIndex(ReadOnlyList<Position3D> contour,
        Position3D position)
    {
        int vertexCount = contour.Count;
        int lastEdgeStartIndex = vertexCount - 1;
        // Starting with the closing edge means ties keep that edge unless a later one is strictly
        // nearer; among the others the first strictly smallest wins.
        int nearestEdgeStartIndex = lastEdgeStartIndex;
        Distance nearestDistance = DistanceToEdgeInXy(position, contour[lastEdgeStartIndex], contour[0]);

        for (int i = 0; i < lastEdgeStartIndex; i++)
        {
            Distance distance = DistanceToEdgeInXy(position, contour[i], contour[i + 1]);
            if (!distance.LessThan(nearestDistance, Distance.Zero))
            {
                continue;
            }

            nearestDistance = distance;
            nearestEdgeStartIndex = i;
        }

        return nearestEdgeStartIndex;
    }

    private static Distance DistanceToEdgeInXy(Position3D point, Position3D edgeStart, Position3D edgeEnd)
    {
        Position2D target = point.WithoutZCoordinate();

        Meter edgeDeltaX = edgeEnd.X - edgeStart.X;
        Meter edgeDeltaY = edgeEnd.Y - edgeStart.Y;
        SquareMeter edgeLengthSquared = edgeDeltaX * edgeDeltaX + edgeDeltaY * edgeDeltaY;

        // A zero-length edge would divide by zero, so the distance to its start point is used.
        if (edgeLengthSquared.Equals(SquareMeter.Zero, SquareMeter.Zero))
        {
            return target.DistanceTo(edgeStart.WithoutZCoordinate());
        }

        Meter pointDeltaX = point.X - edgeStart.X;
        Meter pointDeltaY = point.Y - edgeStart.Y;
        // Projection is the position of the foot of the perpendicular along the edge as a
        // fraction: 0 at the start, 1 at the end; for edge (0,0)-(2,0) and point (1,5) it is 0.5.
        double projection = (pointDeltaX * edgeDeltaX + pointDeltaY * edgeDeltaY) / edgeLengthSquared;

        // Feet outside the segment are clamped to the nearer endpoint.
        if (projection <= 0)
        {
            return target.DistanceTo(edgeStart.WithoutZCoordinate());
        }

        if (projection >= 1)
        {
            return target.DistanceTo(edgeEnd.WithoutZCoordinate());
        }

        Meter closestDeltaX = pointDeltaX - projection * edgeDeltaX;
        Meter closestDeltaY = pointDeltaY - projection * edgeDeltaY;
        SquareMeter closestDistanceSquared = closestDeltaX * closestDeltaX + closestDeltaY * closestDeltaY;
        return Distance.CreateOrThrow(SquareMeter.Sqrt(closestDistanceSquared));
    }
}
