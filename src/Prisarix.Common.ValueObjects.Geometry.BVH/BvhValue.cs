using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A value put into a <see cref="Bvh{T}"/> with the box that bounds it.
/// </summary>
public readonly record struct BvhValue<T>(T Value, BoundingBox3D BoundingBox) where T : notnull;
