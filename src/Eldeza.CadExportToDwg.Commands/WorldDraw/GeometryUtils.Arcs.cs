using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary>
	/// Angles in a plane as the drawing measures them (from the plane's X axis by the arbitrary axis rule), the arc through
	/// three points, and text placement carried through a transform.
	/// </summary>
	internal static partial class GeometryUtils
	{
		/// <summary>
		/// The angle of the direction about the normal, from the X axis the drawing gives the normal's plane; from -π to π.
		/// </summary>
		internal static Angle GetRotation(in Vector3 normal, in Vector3 direction)
		{
			var unitNormal = normal.Normalize(ZeroVectorStrategy.DoNothing);
			return ClipFilterBlockSpaceCalculator.ArbitraryXAxis(unitNormal).AngleTo(direction, unitNormal);
		}

		/// <summary>
		/// The arc from the first point through the second to the third: counter-clockwise about its normal, so the end
		/// angle lies past the start; false when the points are on one line (or two of them coincide).
		/// </summary>
		internal static bool TryFindArcParameters(in Position3D firstPoint, in Position3D secondPoint, in Position3D thirdPoint,
			out CircularArcParameters arc)
		{
			var u = ToVector(secondPoint - firstPoint);
			var v = ToVector(thirdPoint - firstPoint);
			var w = u.CrossProduct(v);
			var w2 = w.DotProduct(w);
			if (w2 < double.Epsilon || w.Length() <= 1e-9 * u.Length() * v.Length())
			{
				arc = default;
				return false;
			}

			// The centre of the circle through the three points: first + ((|u|² v - |v|² u) × w) / (2 |w|²).
			var u2 = u.DotProduct(u);
			var v2 = v.DotProduct(v);
			var toCenter = new Vector3(u2 * v.X - v2 * u.X, u2 * v.Y - v2 * u.Y, u2 * v.Z - v2 * u.Z).CrossProduct(w);
			var center = Offset(firstPoint, toCenter, 1 / (2 * w2));
			var normal = w.Normalize(ZeroVectorStrategy.DoNothing);

			var startAngle = GetRotation(normal, firstPoint - center);
			var midAngle = GetRotation(normal, secondPoint - center);
			var endAngle = GetRotation(normal, thirdPoint - center);
			var radius = firstPoint.DistanceTo(center);
			arc = new CircularArcParameters(center, normal, Length.CreateOrThrow(radius.Meter), startAngle, AdjustEndAngle(startAngle, midAngle, endAngle));
			return true;
		}

		/// <summary>
		/// The text's insertion point, normal, direction and height carried through the transform: the point is transformed,
		/// the normal and direction turned (and made unit), the height scaled as the text's vertical direction is.
		/// </summary>
		internal static TextParameters GetTransformedTextParameters(in TextParameters parameters, in TransformationMatrixStruct transformation)
		{
			var normal = TransformDirection(transformation, parameters.Normal);
			var direction = TransformDirection(transformation, parameters.Direction);
			var up = parameters.Normal.CrossProduct(parameters.Direction).Normalize(ZeroVectorStrategy.DoNothing);
			var heightScale = TransformDirection(transformation, up).Length();
			var height = Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(GetInMeter(parameters.TextHeight.Meter) * heightScale));

			return new TextParameters(transformation.Transform(parameters.Position), normal.Normalize(ZeroVectorStrategy.DoNothing),
				direction.Normalize(ZeroVectorStrategy.DoNothing), height);
		}

		/// <summary>
		/// The direction (no translation) through the transform's axes.
		/// </summary>
		internal static Vector3 TransformDirection(in TransformationMatrixStruct transformation, in Vector3 direction)
		{
			var x = transformation.XAxis();
			var y = transformation.YAxis();
			var z = transformation.ZAxis();
			return new Vector3(
				direction.X * x.X + direction.Y * y.X + direction.Z * z.X,
				direction.X * x.Y + direction.Y * y.Y + direction.Z * z.Y,
				direction.X * x.Z + direction.Y * y.Z + direction.Z * z.Z);
		}

		private static Vector3 ToVector(in SpaceVector vector) =>
			new(GetInMeter(vector.X), GetInMeter(vector.Y), GetInMeter(vector.Z));

		private static Position3D Offset(in Position3D position, in Vector3 offset, double factor) =>
			new(ValueObjectsAccess.Meter.FromMeter(GetInMeter(position.X) + offset.X * factor),
				ValueObjectsAccess.Meter.FromMeter(GetInMeter(position.Y) + offset.Y * factor),
				ValueObjectsAccess.Meter.FromMeter(GetInMeter(position.Z) + offset.Z * factor));

		private static double GetInMeter(in Meter meter) => ValueObjectsAccess.Meter.ValueInMeter(meter);
	}
}
