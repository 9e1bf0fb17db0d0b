using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class PlaneGeometryHelper
{
	/// <summary>
	/// Returns the signed distance from the specified point to the specified plane: positive on the side the normal
	/// points to, negative on the other.
	/// </summary>
	/// <exception cref="ArgumentException">If argument <paramref name="planeNormal"/> is zero.</exception>
	public static Meter GetSignDistanceToPlane(in Position3D pointOnPlane, in Vector3 planeNormal, in Position3D targetPoint)
	{
		if (planeNormal.IsZero())
			throw new ArgumentException("Plane normal is zero.", nameof(planeNormal));

		var normal = planeNormal.Normalize();
		return ValueObjectsAccess.Meter.FromMeter(
			(ValueObjectsAccess.Meter.ValueInMeter(targetPoint.X) - ValueObjectsAccess.Meter.ValueInMeter(pointOnPlane.X)) * normal.X +
			(ValueObjectsAccess.Meter.ValueInMeter(targetPoint.Y) - ValueObjectsAccess.Meter.ValueInMeter(pointOnPlane.Y)) * normal.Y +
			(ValueObjectsAccess.Meter.ValueInMeter(targetPoint.Z) - ValueObjectsAccess.Meter.ValueInMeter(pointOnPlane.Z)) * normal.Z);
	}
}
