using System;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary>
	/// A prism clip carried into the space of the block a reference inserts: the clip's plane, its contour in that plane
	/// and its front and back clips, as the drawing defines a block reference's spatial filter.
	/// </summary>
	internal static partial class ClipFilterBlockSpaceCalculator
	{
		/// <summary>
		/// The clip in the block's space: the normal is the prism's Z axis there, the contour its base contour in the
		/// plane's coordinates (X axis by the arbitrary axis rule), the elevation the base's distance along the normal, and
		/// the front and back clips the distances of the prism's top (MaxZ) and bottom (MinZ) from the base.
		/// </summary>
		public static ClipFilterBlockSpaceDefinition Calculate(PrismClipBoundary clipBoundary, in TransformationMatrixStruct blockReferenceTransform)
		{
			Guard.ThrowIf.Argument.IsNull(clipBoundary, nameof(clipBoundary));

			TransformationMatrix clipToBlock = (TransformationMatrix)blockReferenceTransform.Inverse() * clipBoundary.ModelToWorldTransform;
			TransformationMatrixStruct clipToBlockStruct = clipToBlock;
			var normal = GeometryUtils.TransformDirection(clipToBlockStruct, Vector3.ZAxis).Normalize(ZeroVectorStrategy.DoNothing);
			var xAxis = ArbitraryXAxis(normal);
			var yAxis = normal.CrossProduct(xAxis);
			TransformationMatrixStruct blockToPlane = new TransformationMatrixStruct(Position3D.Zero, xAxis, yAxis, normal).Inverse();

			Position3D ToPlane(Position2D point, Meter z) =>
				blockToPlane.Transform(clipToBlockStruct.Transform(new Position3D(point.X, point.Y, z)));

			var contour = clipBoundary.Contour.ToConstantList(point => ToPlane(point, Meter.Zero).WithoutZCoordinate());
			var elevation = GetInMeter(ToPlane(clipBoundary.Contour[0], Meter.Zero).Z);
			var front = GetInMeter(ToPlane(clipBoundary.Contour[0], clipBoundary.MaxZ).Z) - elevation;
			var back = GetInMeter(ToPlane(clipBoundary.Contour[0], clipBoundary.MinZ).Z) - elevation;

			return new ClipFilterBlockSpaceDefinition(contour, normal, ValueObjectsAccess.Meter.FromMeter(elevation),
				ValueObjectsAccess.Meter.FromMeter(front), ValueObjectsAccess.Meter.FromMeter(back));
		}

		/// <summary>
		/// The X axis the drawing gives the plane of a unit normal (the arbitrary axis rule): world Y × normal when the
		/// normal is within 1/64 of the world Z axis in both X and Y, else world Z × normal; made unit.
		/// </summary>
		internal static Vector3 ArbitraryXAxis(in Vector3 normal)
		{
			var axis = Math.Abs(normal.X) < ArbitraryAxisThreshold && Math.Abs(normal.Y) < ArbitraryAxisThreshold
				? Vector3.YAxis
				: Vector3.ZAxis;
			return axis.CrossProduct(normal).Normalize(ZeroVectorStrategy.DoNothing);
		}

		private static double GetInMeter(in Meter meter) => ValueObjectsAccess.Meter.ValueInMeter(meter);
	}
}
