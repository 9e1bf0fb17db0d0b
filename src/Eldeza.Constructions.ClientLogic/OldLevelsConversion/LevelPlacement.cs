using System;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Comparable representation of the placement of a level in its owner.
	/// </summary>
	internal readonly partial struct LevelPlacement : IComparable<LevelPlacement>, IEquatable<LevelPlacement>
	{
		private readonly Vector3 _xAxis;
		private readonly Vector3 _yAxis;
		private readonly Vector3 _zAxis;

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="placementInOwner">Level placement in its owner.</param>
		internal LevelPlacement(TransformationMatrix placementInOwner)
		{
			Guard.ThrowIf.Argument.IsNull(placementInOwner, nameof(placementInOwner));
			// Elevation is the Z translation converted to meters, so distance and tolerance
			// comparisons are all in meters.
			Elevation = ValueObjectsAccess.Meter.ValueInMeter(placementInOwner.Translation.Z);
			_xAxis = placementInOwner.XAxis();
			_yAxis = placementInOwner.YAxis();
			_zAxis = placementInOwner.ZAxis();
		}

		/// <summary>
		/// Gets the elevation in meters.
		/// </summary>
		internal double Elevation { get; }

		/// <summary>
		/// Compares this placement to another placement for a stable nearest-level selection.
		/// </summary>
		/// <param name="other">Placement to compare.</param>
		/// <returns>A negative value when this placement precedes the other, zero when
		/// they have the same ordering key, and a positive value when this placement follows it.</returns>
		public int CompareTo(LevelPlacement other)
		{
			// Orders by elevation first, then by the X, Y and Z axes, giving a total order used to
			// break distance ties.
			int elevationComparison = Elevation.CompareTo(other.Elevation);
			if (elevationComparison != 0)
			{
				return elevationComparison;
			}
			int xAxisComparison = PlacementComparison.CompareVectors(_xAxis, other._xAxis);
			if (xAxisComparison != 0)
			{
				return xAxisComparison;
			}
			int yAxisComparison = PlacementComparison.CompareVectors(_yAxis, other._yAxis);
			return yAxisComparison != 0
				? yAxisComparison
				: PlacementComparison.CompareVectors(_zAxis, other._zAxis);
		}

		/// <summary>
		/// Indicates whether this placement has the same ordering key as another placement.
		/// </summary>
		/// <param name="other">Placement to compare.</param>
		/// <returns>True when the placements have the same ordering key; false otherwise.</returns>
		public bool Equals(LevelPlacement other)
		{
			// Equality is exact order equality with no tolerance, unlike Coincides, so it stays
			// consistent with CompareTo and GetHashCode.
			return CompareTo(other) == 0;
		}

		/// <summary>
		/// Indicates whether this placement has the same ordering key as another object.
		/// </summary>
		/// <param name="obj">Object to compare.</param>
		/// <returns>True when the other object is a placement with the same ordering key.</returns>
		public override bool Equals(object? obj)
		{
			return obj is LevelPlacement other && Equals(other);
		}

		/// <summary>
		/// Gets the hash code of the placement ordering key.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// Hashes the same fields CompareTo compares, so placements that compare equal get the
			// same hash.
			HashCode hashCode = new HashCode();
			hashCode.Add(Elevation);
			AddVector(ref hashCode, _xAxis);
			AddVector(ref hashCode, _yAxis);
			AddVector(ref hashCode, _zAxis);
			return hashCode.ToHashCode();
		}

		/// <summary>
		/// Indicates whether this placement can represent the same level as another placement.
		/// </summary>
		/// <param name="other">Placement to compare.</param>
		/// <returns>True when both placements can represent the same level; false otherwise.</returns>
		internal bool Coincides(LevelPlacement other)
		{
			// Coincides is tolerant: two levels within the position tolerance count as the same
			// level even when CompareTo tells them apart.
			return HasSameElevation(other) && HasSameOrientation(other);
		}

		/// <summary>
		/// Indicates whether this placement has the same elevation as another placement.
		/// </summary>
		/// <param name="other">Placement to compare.</param>
		/// <returns>True when both placements have the same elevation; false otherwise.</returns>
		internal bool HasSameElevation(LevelPlacement other)
		{
			// Inclusive bound: a difference exactly equal to the tolerance still counts as the
			// same elevation.
			return Math.Abs(Elevation - other.Elevation) <= PlacementComparison.PositionToleranceInMeters;
		}

		private static void AddVector(ref HashCode hashCode, Vector3 vector)
		{
			hashCode.Add(vector.X);
			hashCode.Add(vector.Y);
			hashCode.Add(vector.Z);
		}
	}
}
