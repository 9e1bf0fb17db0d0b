using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Common.Geometry.Extensions;

/// <summary>
/// Луч: начальная точка и направление; точка луча на параметре t лежит в t (метрах) от начала вдоль направления.
/// </summary>
public readonly struct Ray
{
    /// <param name="origin">Начало луча.</param>
    /// <param name="direction">Направление луча; берётся нормированным.</param>
    public Ray(Position3D origin, Vector3 direction)
    {
        Origin = origin;
        Direction = direction.Normalize();
    }

    public Position3D Origin { get; }

    /// <summary>
    /// Единичное направление луча.
    /// </summary>
    public Vector3 Direction { get; }

    /// <summary>
    /// Точка луча на параметре <paramref name="distance"/>; отрицательный параметр даёт точку позади начала.
    /// </summary>
    public Position3D GetPoint(Meter distance) => new(
        Origin.X + distance * Direction.X,
        Origin.Y + distance * Direction.Y,
        Origin.Z + distance * Direction.Z);
}
