using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class LineIntersectionHelper
{
	/// <summary>
	/// Returns the point of intersection of the specified rays, if it is the only one. The point must lie on both
	/// rays, that is, not before either start point by more than <see cref="Meter.Epsilon"/>.
	/// </summary>
	public static bool TryGetSingleIntersectionPointForTwoRays(Position3D first, Vector3 firstDirection, Position3D second,
		Vector3 secondDirection, out Position3D intersection)
	{
		intersection = first;
		if (GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection, out var firstParameter, out var secondParameter)
		    != NumberOfIntersectionPoints.One)
			return false;

		var epsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);
		if (firstParameter * firstDirection.Length() < -epsilon || secondParameter * secondDirection.Length() < -epsilon)
			return false;

		intersection = Move(first, firstDirection, firstParameter);
		return true;
	}

	/// <summary>
	/// Number of common points of the lines through <paramref name="first"/> and <paramref name="second"/> along the
	/// given directions: parallel lines coincide when the distance between them is within <see cref="Meter.Epsilon"/>,
	/// other lines meet when their nearest points are that close.
	/// </summary>
	private static NumberOfIntersectionPoints GetNumberOfIntersectionPoints(Position3D first, Vector3 firstDirection, Position3D second,
		Vector3 secondDirection) =>
		GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection, out _, out _);

	/// <summary>
	/// The parameters give the nearest points of the lines: <c>first + firstDirection * firstParameter</c> and
	/// <c>second + secondDirection * secondParameter</c>; they are 0 for parallel lines.
	/// </summary>
	private static NumberOfIntersectionPoints GetNumberOfIntersectionPoints(Position3D first, Vector3 firstDirection, Position3D second,
		Vector3 secondDirection, out double firstParameter, out double secondParameter)
	{
		var fromSecond = Subtract(first, second);
		var epsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);
		firstParameter = 0;
		secondParameter = 0;

		if (firstDirection.IsParallel(secondDirection))
		{
			// The distance from the second start point to the first line.
			var distance = fromSecond.CrossProduct(firstDirection).Length() / firstDirection.Length();
			return distance <= epsilon ? NumberOfIntersectionPoints.Infinity : NumberOfIntersectionPoints.Zero;
		}

		double a = firstDirection.DotProduct(firstDirection), b = firstDirection.DotProduct(secondDirection),
		       c = secondDirection.DotProduct(secondDirection), d = firstDirection.DotProduct(fromSecond),
		       e = secondDirection.DotProduct(fromSecond);
		var denominator = a * c - b * b;
		firstParameter = (b * e - c * d) / denominator;
		secondParameter = (a * e - b * d) / denominator;

		var gap = Subtract(Move(first, firstDirection, firstParameter), Move(second, secondDirection, secondParameter));
		return gap.Length() <= epsilon ? NumberOfIntersectionPoints.One : NumberOfIntersectionPoints.Zero;
	}

	private static Vector3 Subtract(in Position3D left, in Position3D right) =>
		new(ValueObjectsAccess.Meter.ValueInMeter(left.X) - ValueObjectsAccess.Meter.ValueInMeter(right.X),
			ValueObjectsAccess.Meter.ValueInMeter(left.Y) - ValueObjectsAccess.Meter.ValueInMeter(right.Y),
			ValueObjectsAccess.Meter.ValueInMeter(left.Z) - ValueObjectsAccess.Meter.ValueInMeter(right.Z));

	private static Position3D Move(in Position3D start, in Vector3 direction, double parameter) =>
		new(start.X + ValueObjectsAccess.Meter.FromMeter(direction.X * parameter),
			start.Y + ValueObjectsAccess.Meter.FromMeter(direction.Y * parameter),
			start.Z + ValueObjectsAccess.Meter.FromMeter(direction.Z * parameter));
}
