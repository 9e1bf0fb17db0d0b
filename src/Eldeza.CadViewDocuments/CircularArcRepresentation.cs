#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

using Eldeza.CadViewEntities;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// Represents an abstract class for drawing a circular arc based on a collection of points.
	/// </summary>
	internal abstract partial class CircularArcRepresentation
	{
		/// <summary>
		/// Fallback arrow direction used when no usable direction can be derived from the end
		/// points, so the arrow grips never receive a zero vector.
		/// </summary>
		private static readonly Vector3 ZeroArrowDirection = Vector3.ZAxis;

		/// <summary>
		/// Computes the bounding box of a collection of points.
		/// </summary>
		protected static BoundingBox3D GetBoundBox(IReadOnlyList<Position3D> points)
		{
			Guard.ThrowIf.Argument.IsNull(points, nameof(points));
			// Fewer than two points cannot form any arc segment, so no bounds are reported.
			if (points.Count < 2)
			{
				return BoundingBox3D.None;
			}
			return BoundingBox3D.Create(points);
		}

		/// <summary>
		/// Draws a circular arc based on the provided points and geometry.
		/// </summary>
		protected static void Draw(IReadOnlyList<Position3D> points, IGiGeometry geometry)
		{
			Guard.ThrowIf.Argument.IsNull(points, nameof(points));
			Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
			// With fewer than two points there is nothing to draw; returning early keeps DrawArcs
			// from receiving a degenerate list.
			if (points.Count < 2)
			{
				return;
			}

			DrawArcs(geometry, points);
		}

		/// <summary>
		/// Creates grip data for the provided points, using the owner transformation and grips.
		/// </summary>
		protected static CustomGripDataCollection<T> GetGripDatas<T>(IReadOnlyList<Position3D> points,
			TransformationMatrix ownerTransformation, IReadOnlyList<InstanceGrip> grips, AxisGripDataCreator<T> axisGripDataCreator)
			where T : ICustomGripData
		{
			Guard.ThrowIf.Argument.IsNull(points, nameof(points));
			Guard.ThrowIf.Argument.IsNull(ownerTransformation, nameof(ownerTransformation));
			Guard.ThrowIf.Argument.IsNull(grips, nameof(grips));
			Guard.ThrowIf.Argument.IsNull(axisGripDataCreator, nameof(axisGripDataCreator));

			CustomGripDataCollection<T> result = new CustomGripDataCollection<T>();
			// Each point must have exactly one grip; on a mismatch an empty collection is returned
			// rather than pairing grips with the wrong points.
			if (points.Count != grips.Count)
			{
				return result;
			}

			// Two grips for each arc line endpoint
			bool haveCommonGripPoint = (points.Count % 2) != 0;
			// The last two or three grips are the arrow-end grips and are created after the loop.
			// For example, 5 points (odd, shared grip point) give 2 plain grips and 3 arrow grips;
			// 4 points give 2 and 2.
			int gripsCappedIndex = haveCommonGripPoint ? (points.Count - 3) : (points.Count - 2);
			for (int i = 0; i < gripsCappedIndex; ++i)
			{
				InstanceGrip grip = grips[i];
				// Grips before the arrow end carry no direction, hence Vector3.Zero.
				result.Add(axisGripDataCreator(grip.Transform(ownerTransformation), Vector3.Zero, false));
			}

			// Direction's determination for arrows end (last 2 grips)
			Vector3 direction;
			if (haveCommonGripPoint == false)
			{
				Position3D point1 = points[points.Count - 2];
				Position3D point2 = points[points.Count - 1];
				// With an even count the end is treated as a straight segment between the last two
				// points.
				direction = FindArrowDirection(in point1, in point2, ownerTransformation);
			}
			else
			{
				Position3D point1 = points[points.Count - 3];
				Position3D point2 = points[points.Count - 2];
				Position3D point3 = points[points.Count - 1];
				// With an odd count the last three points define the final arc, so the arrow
				// follows that arc.
				direction = FindArrowDirection(in point1, in point2, in point3, ownerTransformation);
			}

			// Creation of grips for an arc line endpoints
			Position3D lastPoint = points.Last();
			for (int i = gripsCappedIndex; i < points.Count; ++i)
			{
				InstanceGrip grip = grips[i];
				// Every end grip shares one direction; the flag marks only the grip lying exactly
				// on the last point.
				result.Add(axisGripDataCreator(grip.Transform(ownerTransformation), direction, grip.Location.Equals(lastPoint)));
			}

			return result;
		}

		/// <summary>
		/// Draws arcs based on the provided geometry and a list of points.
		/// </summary>
		private static void DrawArcs(IGiGeometry geometry, IReadOnlyList<Position3D> points)
		{
			foreach ((Position3D StartPoint, Position3D MidPoint, Position3D EndPoint) in points.GetArcSegments())
			{
				geometry.CircularArc(StartPoint, MidPoint, EndPoint, Prisarix.CadInterop.Objects.Primitives.ArcType.Simple);
			}
		}

		/// <summary>
		/// Finds the direction of an arrow based on three points and an ownerTransformation.
		/// </summary>
		private static Vector3 FindArrowDirection(in Position3D point1, in Position3D point2, in Position3D point3,
			in TransformationMatrixStruct ownerTransformation)
		{
			// When the three points fit a circle, the arrow follows the tangent at the last point.
			// Otherwise, as with collinear or coincident points, a chord direction is used.
			if (CircleBy3PointsFinder.TryFind(in point1, in point2, in point3, out CircleBy3PointsResult circleBy3PointsResult))
			{
				return CalculateTangent(in point3, circleBy3PointsResult, in ownerTransformation);
			}

			Vector3 result = CalculateDirection(in point2, in point3, in ownerTransformation);
			// A zero final chord means the last two points coincide, so the previous chord is
			// tried next.
			if (result.IsZero(1e-5))
			{
				result = CalculateDirection(in point1, in point2, in ownerTransformation);
			}
			// Both chords are zero, so the fixed fallback direction is returned.
			if (result.IsZero(1e-5))
			{
				return ZeroArrowDirection;
			}
			return result;
		}

		/// <summary>
		/// Finds the direction of an arrow based on two points and an ownerTransformation.
		/// </summary>
		private static Vector3 FindArrowDirection(in Position3D point1, in Position3D point2, in TransformationMatrixStruct ownerTransformation)
		{
			Vector3 result = CalculateDirection(in point1, in point2, in ownerTransformation);
			if (result.IsZero(1e-5))
			{
				return ZeroArrowDirection;
			}
			return result;
		}
	}
}
