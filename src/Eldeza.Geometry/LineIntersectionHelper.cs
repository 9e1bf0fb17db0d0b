using System;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// Contains methods to check and calculate the intersection points of geometric lines.
/// </summary>
public static partial class LineIntersectionHelper
{
	/// <summary>
	/// Returns the point of intersection of the specified rays, if it exists.
	/// Throws an <see cref="InvalidOperationException"/> if the intersection point does not exist or there are infinitely many intersection points
	/// (for example, if the specified rays coincide).
	/// </summary>
	/// <param name="first">The start point of the first ray.</param>
	/// <param name="firstDirection">The direction of the first ray.</param>
	/// <param name="second">The start point of the second ray.</param>
	/// <param name="secondDirection">The direction of the second ray.</param>
	/// <returns>The intersection point of the rays.</returns>
	/// <exception cref="InvalidOperationException">If the rays do not intersect or have an infinite number of intersection points.</exception>
	public static Position3D GetSingleIntersectionPointForTwoRays(Position3D first, Vector3 firstDirection, Position3D second, Vector3 secondDirection)
	{
		// The Try variant reports both the no-intersection case and the coincident case as
		// failure, so callers cannot tell from the exception which one happened; use
		// GetNumberOfIntersectionPoints when the distinction matters.
		if (!TryGetSingleIntersectionPointForTwoRays(first, firstDirection, second, secondDirection, out var intersection))
			throw new InvalidOperationException("Rays do not intersect or have an infinite number of intersection points");
		// Reached only when the Try call succeeded, so the out value is a real intersection and
		// never a default placeholder.
		return intersection;
	}

	/// <summary>
	/// Returns whether the specified lines have a single intersection point or coincide.
	/// </summary>
	/// <param name="first">The start point of the first ray.</param>
	/// <param name="firstDirection">The direction of the first ray.</param>
	/// <param name="second">The start point of the second ray.</param>
	/// <param name="secondDirection">The direction of the second ray.</param>
	/// <returns>True if the lines intersect in one point or coincide; otherwise false.</returns>
	public static bool AreLinesIntersectOrCoincide(Position3D first, Vector3 firstDirection, Position3D second, Vector3 secondDirection)
	{
		// Coinciding lines are counted as Infinite rather than One, which is why this check
		// accepts both outcomes while the single-point variants reject coincidence.
		var numberOfIntersectionPoints = GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection);
		// Any other count, such as parallel or skew lines, yields false here.
		return numberOfIntersectionPoints is NumberOfIntersectionPoints.One or NumberOfIntersectionPoints.Infinity;
	}

	/// <summary>
	/// Returns whether the specified rays intersect and the intersection point is singular.
	/// </summary>
	/// <param name="first">The start point of the first ray.</param>
	/// <param name="firstDirection">The direction of the first ray.</param>
	/// <param name="second">The start point of the second ray.</param>
	/// <param name="secondDirection">The direction of the second ray.</param>
	/// <returns>True if the lines have exactly one intersection point; otherwise false.</returns>
	public static bool AreLinesIntersect(Position3D first, Vector3 firstDirection, Position3D second, Vector3 secondDirection)
	{
		// Unlike AreLinesIntersectOrCoincide, coincident lines return false because only exactly
		// one shared point counts.
		return GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection) == NumberOfIntersectionPoints.One;
	}
}
