/*
 * Angle helpers for arcs: a sine from a vector cosine, a rotation from a raw direction, and an
 * end-angle adjustment.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary> Расчёт углов </summary>
	internal static partial class GeometryUtils
	{
		private static double SinAngle(in Vector3 v1, in Vector3 v2)
		{
			var cos12 = v1.CosAngleTo(v2);
			return Math.Sqrt(1 - cos12 * cos12);
		}

		private static Angle GetRotation(in Vector3 normal, in SpaceVector direction)
		{
			var normalizedDirection = direction.Normalize(ZeroVectorStrategy.DoNothing);
			return GetRotation(normal, normalizedDirection);
		}

		/// <summary>
		/// If mid is not strictly between start and end, end moves by 2π by the sign of start −
		/// end: start 0, mid 3, end 1 gives 1 − 2π ≈ −5.28, with 3 − 2π ≈ −3.28 between.
		/// </summary>
		private static Angle AdjustEndAngle(in Angle startAngle, in Angle midAngle, in Angle endAngle)
		{
			var a = GetInRadian(startAngle - midAngle);
			var b = GetInRadian(midAngle - endAngle);
			if (a * b > 0)
				return endAngle;
			return endAngle + Angle.TwoPi * Math.Sign(GetInRadian(startAngle - endAngle));
		}

		private static double GetInRadian(in Angle angle) => ValueObjectsAccess.Radian.ValueInRadian(angle.Radian);
	}
}
