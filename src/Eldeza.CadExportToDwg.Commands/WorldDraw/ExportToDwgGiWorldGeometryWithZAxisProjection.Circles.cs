using System;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary>
	/// Circles and arcs as segmented 2D polylines in the plane of their world normal.
	/// </summary>
	internal sealed partial class ExportToDwgGiWorldGeometryWithZAxisProjection
	{
		/// <summary>
		/// The circle through the three points; points on one line give the two segments, as an arc through them does.
		/// </summary>
		public void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint)
		{
			if (!GeometryUtils.TryFindArcParameters(firstPoint, secondPoint, thirdPoint, out var circle))
			{
				Line(firstPoint, secondPoint, Vector3.ZAxis);
				Line(secondPoint, thirdPoint, Vector3.ZAxis);
				return;
			}

			CircularPolyline(circle.Center, circle.Radius, circle.Normal, Angle.Zero, Angle.TwoPi);
		}

		/// <summary>
		/// The arc of the circle (in model coordinates, its angles measured about its normal) from the start to the end angle,
		/// as a 2D polyline in the plane of its world normal: the plane lies at the world centre's distance along that normal.
		/// </summary>
		private void CircularPolyline(Position3D center, Length radius, Vector3 normal, Angle startAngle, Angle endAngle)
		{
			var modelToWorld = GetModelToWorldTransform();
			var unitNormal = normal.Normalize(ZeroVectorStrategy.DoNothing);
			var circleXAxis = ClipFilterBlockSpaceCalculator.ArbitraryXAxis(unitNormal);
			TransformationMatrix circlePlaneToModel = new TransformationMatrixStruct(center, circleXAxis, unitNormal.CrossProduct(circleXAxis), unitNormal);
			TransformationMatrix circlePlaneToWorld = (TransformationMatrix)modelToWorld * circlePlaneToModel;

			var worldNormal = GeometryUtils.TransformDirection(modelToWorld, unitNormal).Normalize(ZeroVectorStrategy.DoNothing);
			var worldCenter = modelToWorld.Transform(center);
			var distanceToPlane = ValueObjectsAccess.Meter.FromMeter(
				ValueObjectsAccess.Meter.ValueInMeter(worldCenter.X) * worldNormal.X +
				ValueObjectsAccess.Meter.ValueInMeter(worldCenter.Y) * worldNormal.Y +
				ValueObjectsAccess.Meter.ValueInMeter(worldCenter.Z) * worldNormal.Z);
			var planeXAxis = ClipFilterBlockSpaceCalculator.ArbitraryXAxis(worldNormal);
			var worldToPolylinePlane = new TransformationMatrixStruct(Position3D.Zero, planeXAxis, worldNormal.CrossProduct(planeXAxis), worldNormal).Inverse();
			var atElevation = new TransformationMatrixStruct(
				new Position3D(ValueObjectsAccess.Meter.FromMeter(0), ValueObjectsAccess.Meter.FromMeter(0), -distanceToPlane),
				Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
			TransformationMatrix circlePlaneToPolylinePlane = (TransformationMatrix)atElevation * ((TransformationMatrix)worldToPolylinePlane * circlePlaneToWorld);

			AddCircular2DPolyline(radius, startAngle, endAngle, worldNormal, distanceToPlane, circlePlaneToPolylinePlane);
		}

		/// <summary>
		/// Puts the point of the circle at the angle as the polyline's vertex of the index.
		/// </summary>
		private void AddArcVertex(IDbPolyline polyline, Length radius, in TransformationMatrixStruct circlePlaneToPolylinePlane, Angle angle, uint index)
		{
			var radiusInMeter = ValueObjectsAccess.Meter.ValueInMeter(radius.Meter);
			var pointOnCircle = new Position3D(ValueObjectsAccess.Meter.FromMeter(radiusInMeter * Angle.Cos(angle)),
				ValueObjectsAccess.Meter.FromMeter(radiusInMeter * Angle.Sin(angle)), ValueObjectsAccess.Meter.FromMeter(0));
			polyline.AddVertexAt((int)index, ToCadPoint2D(circlePlaneToPolylinePlane.Transform(pointOnCircle)));
		}
	}
}
