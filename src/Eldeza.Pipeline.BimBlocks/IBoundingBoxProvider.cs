/*
 * Exposes one parameterless call that returns a three-dimensional bounding box.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Pipeline.BimBlocks;

internal interface IBoundingBoxProvider
{
    BoundingBox3D BoundingBox();
}
