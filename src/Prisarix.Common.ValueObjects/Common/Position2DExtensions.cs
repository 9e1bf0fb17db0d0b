using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Extensions for <see cref="Position2D"/>.
/// </summary>
public static class Position2DExtensions
{
    /// <summary>
    /// The point in space at the given height over the plane's point.
    /// </summary>
    public static Position3D ToPosition3D(this Position2D position, Meter z) => new(position.X, position.Y, z);
}
