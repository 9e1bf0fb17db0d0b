/*
 * Maps a bounding box to precision ranges. The median of its three side lengths divided by 65
 * gives the precision for the full graphic, and the simplified graphic uses ten times that value.
 * Both values go through PrecisionRangesHolder.GetRange, where a coarser value lands on a higher
 * range index.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Provides an implementation of <see cref="IConcurrentPrecisionRangeCalculator"/>.
/// It is safe for multithreaded access.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentPrecisionRangeCalculator
	: IConcurrentPrecisionRangeCalculator
{
	private const double MaxGraphicSizeScaling = 10d;
	private const int MinPixelsNumberPerGraphicSize = 65;

	/// <inheritdoc/>
	public PrecisionRange GetOriginalGraphicRange(BoundingBox3D boundingBox)
	{
		Meter maxPrecisionForOriginalGraphic = CalculateMaxPrecisionForOriginalGraphic(boundingBox);
		return PrecisionRangesHolder.GetRange(maxPrecisionForOriginalGraphic);
	}

	/// <inheritdoc/>
	public PrecisionRange GetSimplifiedGraphicRange(BoundingBox3D boundingBox)
	{
		Meter maxPrecisionForOriginalGraphic = CalculateMaxPrecisionForOriginalGraphic(boundingBox);
		return PrecisionRangesHolder.GetRange(maxPrecisionForOriginalGraphic * MaxGraphicSizeScaling);
	}

	private static Meter CalculateMaxPrecisionForOriginalGraphic(BoundingBox3D boundingBox)
	{
		Meter medianGraphicSize = GetMedianSize(boundingBox);
		// For a median size of 2 m, this gives about 0.031 m, and the simplified range is looked
		// up with about 0.31 m.
		return medianGraphicSize / MinPixelsNumberPerGraphicSize;
	}

	private static Meter GetMedianSize(BoundingBox3D boundingBox)
	{
		Meter xSize = boundingBox.XSize().Meter;
		Meter ySize = boundingBox.YSize().Meter;
		Meter zSize = boundingBox.ZSize().Meter;

		// Picks the middle of the three sizes. For x = 4, y = 1 and z = 2, this is Max(Min(4,1),
		// Min(Max(4,1), 2)) = Max(1, 2) = 2 m.
		return Meter.Max(Meter.Min(xSize, ySize), Meter.Min(Meter.Max(xSize, ySize), zSize));
	}
}
