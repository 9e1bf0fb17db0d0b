using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// Contains methods used for calculations and checks in planes geometry.
/// </summary>
public static partial class PlaneGeometryHelper
{
	/// <summary>
	/// Returns the distance from the specified point to the specified plane.
	/// </summary>
	/// <param name="pointOnPlane">The point on the plane.</param>
	/// <param name="planeNormal">The normal vector of the plane.</param>
	/// <param name="targetPoint">The target point.</param>
	/// <returns>The distance from the specified point to the specified plane.</returns>
	/// <exception cref="ArgumentNullException">If argument <paramref name="planeNormal"/> is null.</exception>
	/// <exception cref="ArgumentException">If argument <paramref name="planeNormal"/> is zero.</exception>
	/// <exception cref="OverflowException">
	/// If the result value of the computation exceeds <see cref="double.MaxValue"/> or
	/// is less than <see cref="double.MinValue"/>.
	/// </exception>
	public static Meter GetDistanceFromPointToPlane(in Position3D pointOnPlane, in Vector3 planeNormal, in Position3D targetPoint)
	{
		// The signed distance is positive or negative depending on which side of the plane the
		// target lies relative to the normal; taking the absolute value drops that side
		// information, so a point at signed distance -3 m and one at +3 m both give 3 m.
		return Meter.Abs(GetSignDistanceToPlane(in pointOnPlane, in planeNormal, in targetPoint));
	}
}
