using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Луч в пространстве модели: начальная точка и направление; точки луча лежат на заданном (со знаком) расстоянии от начала.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Ray
{
    public Ray(in Position3D origin, in Vector3 direction)
    {
        Origin = origin;
        Direction = direction;
    }

    public Position3D Origin { get; }

    public Vector3 Direction { get; }

    /// <summary>
    /// The point the given multiple of the direction away from the origin; a negative distance lies behind the origin.
    /// </summary>
    public Position3D GetPoint(Meter distance) =>
        new(Origin.X + distance * Direction.X, Origin.Y + distance * Direction.Y, Origin.Z + distance * Direction.Z);
}
