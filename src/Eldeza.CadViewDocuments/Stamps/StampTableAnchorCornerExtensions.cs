/*
 * Builds a pure translation that moves the chosen corner of a bounding box to the origin.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal static class StampTableAnchorCornerExtensions
{
	public static TransformationMatrixStruct GetShift(this StampTableAnchorCorner anchorCorner, BoundingBox3D boundBox)
	{
		// Every corner takes Min.Z. For a box from (0,0,0) to (10,5,2), BottomRight is (10,0,0),
		// so the shift is (-10,0,0). Undefined enum values throw.
		var corner = anchorCorner switch
		{
			StampTableAnchorCorner.BottomLeft => new Position3D(boundBox.Min.X, boundBox.Min.Y, boundBox.Min.Z),
			StampTableAnchorCorner.BottomRight => new Position3D(boundBox.Max.X, boundBox.Min.Y, boundBox.Min.Z),
			StampTableAnchorCorner.TopRight => new Position3D(boundBox.Max.X, boundBox.Max.Y, boundBox.Min.Z),
			_ => throw new ArgumentOutOfRangeException(nameof(anchorCorner), anchorCorner, null)
		};

		return TransformationMatrixStruct.Identity.WithTranslation(new Position3D(-corner.X, -corner.Y, -corner.Z));
	}
}
