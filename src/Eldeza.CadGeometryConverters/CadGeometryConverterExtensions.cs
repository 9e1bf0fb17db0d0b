/*
 * Converts between the program's unit-aware geometry value objects and the plain-double CAD
 * primitives, in both directions. Going to CAD, each length is read as a meter value and then
 * multiplied by scale; coming from CAD, each raw coordinate is multiplied by scale first and then
 * wrapped as meters. Scale multiplies in both directions, so a round trip gives back the input
 * only when the caller passes reciprocal scales. Positions, translations and origins are scaled,
 * but unitless direction vectors, matrix axes and plane normals are copied without scaling.
 */
using Prisarix.CadInterop.Objects.Primitives;

using Prisarix.Common.ValueObjects.Common;

using InmS = Prisarix.Common.InternationalSystemOfUnits;


namespace Eldeza.CadGeometryConverters;

public static class CadGeometryConverterExtensions
{
	public static CadPoint3D ToCadPoint(this Position3D position, double scale = 1)
	{
		// Example: X = 2 m with scale 1000 gives a CAD coordinate of 2000.
		return new CadPoint3D
		(
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(position.X) * scale,
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(position.Y) * scale,
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(position.Z) * scale
		);
	}

	public static CadPoint2D ToCadPoint(this Position2D position, double scale = 1)
	{
		return new CadPoint2D
		(
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(position.X) * scale,
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(position.Y) * scale
		);
	}

	/// <summary>
	/// Example: a CAD X of 2000 with scale 0.001 gives 2 m. With scale 1000, as used on the way in,
	/// it would give 2,000,000 m.
	/// </summary>
	public static Position2D ToPosition(this CadPoint2D point, double scale = 1)
	{
		return new Position2D
		(
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(point.X * scale),
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(point.Y * scale)
		);
	}

	/// <summary>
	/// The raw CAD X and Y are read as densities per meter rather than as lengths, after the same
	/// scale multiplication.
	/// </summary>
	public static (InmS.ScalarPerMeter XDensity, InmS.ScalarPerMeter YDensity) ToPixelDensity(this CadPoint2D point, double scale = 1)
	{
		var x = InmS.Access.ValueObjectsAccess.ScalarPerMeter.FromScalarPerMeter(point.X * scale);
		var y = InmS.Access.ValueObjectsAccess.ScalarPerMeter.FromScalarPerMeter(point.Y * scale);
		return (x, y);
	}

	/// <summary>
	/// Vector3 components carry no unit, so no scale is applied.
	/// </summary>
	public static CadVector3D ToCadVector(this Vector3 vector)
	{
		return new CadVector3D(vector.X, vector.Y, vector.Z);
	}

	public static CadVector3D ToCadVector(this SpaceVector vector, double scale = 1)
	{
		return new CadVector3D
		(
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.X) * scale,
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.Y) * scale,
			InmS.Access.ValueObjectsAccess.Meter.ValueInMeter(vector.Z) * scale
		);
	}

	public static Position3D ToPoint(this CadPoint3D point, double scale = 1)
	{
		return new Position3D
		(
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(point.X * scale),
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(point.Y * scale),
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(point.Z * scale)
		);
	}

	public static Vector3 ToVector3(this CadVector3D vector)
	{
		return new Vector3(vector.X, vector.Y, vector.Z);
	}

	public static SpaceVector ToSpaceVector(this CadVector3D vector, double scale = 1)
	{
		return new SpaceVector
		(
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(vector.X * scale),
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(vector.Y * scale),
			InmS.Access.ValueObjectsAccess.Meter.FromMeter(vector.Z * scale)
		);
	}

	/// <summary>
	/// Only the translation gets the scale; the axes are converted without one, so the orientation
	/// is unchanged by scaling.
	/// </summary>
	public static CadMatrix3D ToCadMatrix(this TransformationMatrixStruct matrix, double scale = 1)
	{
		var translation = matrix.Translation;
		var xAxis = matrix.XAxis();
		var yAxis = matrix.YAxis();
		var zAxis = matrix.ZAxis();
		return new CadMatrix3D
		(
			translation.ToCadPoint(scale),
			xAxis.ToCadVector(),
			yAxis.ToCadVector(),
			zAxis.ToCadVector()
		);
	}

	/// <summary>
	/// The inverse of ToCadMatrix: only Origin is scaled and the axes are copied as they are.
	/// </summary>
	public static TransformationMatrixStruct ToMatrix(this in CadMatrix3D matrix, double scale = 1)
	{
		var translation = matrix.Origin.ToPoint(scale);
		var xAxis = matrix.XAxis.ToVector3();
		var yAxis = matrix.YAxis.ToVector3();
		var zAxis = matrix.ZAxis.ToVector3();
		return new TransformationMatrixStruct(in translation, in xAxis, in yAxis, in zAxis);
	}

	/// <summary>
	/// Converts eagerly into an array, so the source is enumerated once, right away.
	/// </summary>
	public static CadPoint3D[] ToCadPoints(this IEnumerable<Position3D> positions, double scale = 1)
	{
		Guard.ThrowIf.Argument.IsNull(positions);
		return positions.Select(p=> p.ToCadPoint(scale)).ToArray();
	}

	/// <summary>
	/// The null check runs at call time, but Select is deferred, so each point is converted only
	/// when the result is enumerated, and again on every enumeration.
	/// </summary>
	public static IEnumerable<Position3D> ToPoints(this IEnumerable<CadPoint3D> positions, double scale = 1)
	{
		Guard.ThrowIf.Argument.IsNull(positions);
		return positions.Select(p => p.ToPoint(scale));
	}

	/// <summary>
	/// Each point is scaled into meters first, and only then transformed, so the matrix works in
	/// meter units. Both null checks run at call time, and the transformation runs lazily.
	/// </summary>
	public static IEnumerable<Position3D> ToPoints(this IEnumerable<CadPoint3D> positions, TransformationMatrix transformationMatrix, double scale = 1)
	{
		Guard.ThrowIf.Argument.IsNull(transformationMatrix);
		Guard.ThrowIf.Argument.IsNull(positions);
		return positions.Select(p =>
		{
			var position = p.ToPoint(scale);
			var transformedPosition = transformationMatrix.Transform(in position);
			return transformedPosition;
		});
	}

	public static BoundingBox3D ToBoundingBox(this DbExtents dbExtents, double scale = 1)
	{
		Guard.ThrowIf.Argument.IsNull(dbExtents);
		// Max is passed before Min, in the order the BoundingBox3D constructor takes them.
		var max = dbExtents.Max.ToPoint(scale);
        var min = dbExtents.Min.ToPoint(scale);
		return new BoundingBox3D(in max, in min);
	}

    public static DbExtents ToDbExtents(this BoundingBox3D boundingBox, double scale = 1)
    {
        // A box that IsNone has no extents to convert, so it is checked before Max and Min are
        // read.
        Guard.ThrowIf.Variable.IsStructNotInitialized(!boundingBox.IsNone());
		return new DbExtents(boundingBox.Max.ToCadPoint(scale), boundingBox.Min.ToCadPoint(scale));
    }

    /// <summary>
    /// The origin is scaled and the normal is taken as a unitless direction.
    /// </summary>
    public static Plane3D ToPlane(this CadPlane plane, double scale = 1)
    {
        var origin = plane.Origin.ToPoint(scale);
        var normal = plane.Normal.ToVector3();
        return new Plane3D(in origin, in normal);
    }

    public static CadPlane[] ToCadPlanes(this Plane3D[] planes, double scale = 1)
    {
		Guard.ThrowIf.Argument.IsNull(planes);
        // Converts eagerly into an array. Each plane goes through the null check in ToCadPlane.
        return planes.Select(p => p.ToCadPlane(scale)).ToArray();
    }

    public static CadPlane ToCadPlane(this Plane3D plane, double scale = 1)
    {
        Guard.ThrowIf.Argument.IsNull(plane);
		var origin = plane.Origin.ToCadPoint(scale);
		var normal = plane.Normal.ToCadVector();
		return new CadPlane(origin, normal);
    }
}
