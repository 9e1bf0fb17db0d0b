using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadGeometryConverters;

/// <summary>
/// The viewport's display coordinate system and the corners of its display rectangle in world coordinates.
/// </summary>
public static partial class ViewportCameraExtensions
{
	/// <summary>
	/// Below this, both X and Y of the view direction count as zero and the world's Y axis builds the display's X axis
	/// (the host's arbitrary axis rule); otherwise the world's Z axis does.
	/// </summary>
	private const double ArbitraryAxisLimit = 1.0 / 64;

	/// <summary>
	/// The display coordinate system in world coordinates (drawing units): its origin is the viewport's target, its Z
	/// axis the view direction, its X and Y axes those of the host's arbitrary axis rule turned back by the view twist.
	/// </summary>
	private static TransformationMatrixStruct GetDisplayCoordinateSystem(IDbViewportTableRecord viewportTableRecord, in Vector3 viewDirection)
	{
		var zAxis = viewDirection.Normalize();
		var arbitraryX = (Math.Abs(zAxis.X) < ArbitraryAxisLimit && Math.Abs(zAxis.Y) < ArbitraryAxisLimit
			? Vector3.YAxis.CrossProduct(zAxis)
			: Vector3.ZAxis.CrossProduct(zAxis)).Normalize();
		var arbitraryY = zAxis.CrossProduct(arbitraryX);
		var (sin, cos) = Math.SinCos(viewportTableRecord.ViewTwist);
		var xAxis = new Vector3(
			cos * arbitraryX.X + sin * arbitraryY.X,
			cos * arbitraryX.Y + sin * arbitraryY.Y,
			cos * arbitraryX.Z + sin * arbitraryY.Z);
		var yAxis = new Vector3(
			cos * arbitraryY.X - sin * arbitraryX.X,
			cos * arbitraryY.Y - sin * arbitraryX.Y,
			cos * arbitraryY.Z - sin * arbitraryX.Z);
		var origin = viewportTableRecord.Target.ToPoint();
		return new TransformationMatrixStruct(in origin, in xAxis, in yAxis, in zAxis);
	}

	/// <summary>
	/// The upper right and lower left corners of the viewport's display rectangle (<c>Width</c> by <c>Height</c> around
	/// <c>CenterPoint</c>), in world coordinates, drawing units times <paramref name="reverseDwgScale"/>.
	/// </summary>
	private static (Position3D UpRight, Position3D DownLeft) GetDisplayCornersWcs(IDbViewportTableRecord viewportTableRecord,
		in TransformationMatrixStruct displayCoordinateSystem, double reverseDwgScale)
	{
		var center = viewportTableRecord.CenterPoint;
		var (halfWidth, halfHeight) = (viewportTableRecord.Width / 2, viewportTableRecord.Height / 2);
		var upRight = displayCoordinateSystem.Transform(new CadPoint3D(center.X + halfWidth, center.Y + halfHeight, 0).ToPoint());
		var downLeft = displayCoordinateSystem.Transform(new CadPoint3D(center.X - halfWidth, center.Y - halfHeight, 0).ToPoint());
		return (Scaled(in upRight, reverseDwgScale), Scaled(in downLeft, reverseDwgScale));
	}

	private static Position3D Scaled(in Position3D position, double scale) => new(
		ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(position.X) * scale),
		ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(position.Y) * scale),
		ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(position.Z) * scale));
}
