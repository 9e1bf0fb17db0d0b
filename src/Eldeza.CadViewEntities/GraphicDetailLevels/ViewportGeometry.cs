/*
 * Describes a viewport by its frame and optional pixel size, turns that pixel size into a
 * precision range, and re-expresses the viewport in a content's own coordinate space.
 */
using Eldeza.MeshDecimation;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	public readonly record struct ViewportGeometry(ViewportFrame Frame, Meter? PixelSize)
	{
		public PrecisionRange GetPrecision()
		{
			// With no pixel size, the maximum range is returned instead of a lookup by size.
			if (PixelSize is not { } pixelSize)
				return PrecisionRange.MaxRange;

			return PrecisionRangesHolder.GetRange(pixelSize);
		}

		public ViewportGeometry ForContent(
			in TransformationMatrixStruct contentTransformation)
		{
			var result = this with { Frame = Frame.ForContent(in contentTransformation) };
			return result;
		}

		public ViewportGeometry ForScaledContent(
			PositiveScalar contentScale)
		{
			TransformationMatrixStruct contentTransformation = TransformationMatrixStruct.Identity.Scale((double)contentScale);

			// The pixel size is divided by the scale, so 0.01 m at scale 2 becomes 0.005 m,
			// whereas ForContent keeps it unchanged.
			return new(
				Frame.ForContent(in contentTransformation),
				PixelSize / (double)contentScale);
		}
	}
}
