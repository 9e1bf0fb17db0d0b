namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Extensions for <see cref="Position3D"/>.
/// </summary>
public static class Position3DExtensions
{
    /// <summary>
    /// Проекция точки на плоскость XY.
    /// </summary>
    public static Position2D WithoutZCoordinate(this Position3D position) => new(position.X, position.Y);
}
