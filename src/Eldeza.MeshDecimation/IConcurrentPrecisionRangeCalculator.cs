/*
 * Maps a 3D bounding box to precision ranges for original and simplified graphics.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshDecimation;

public interface IConcurrentPrecisionRangeCalculator
{
    PrecisionRange GetOriginalGraphicRange(BoundingBox3D boundingBox);

    PrecisionRange GetSimplifiedGraphicRange(BoundingBox3D boundingBox);
}
