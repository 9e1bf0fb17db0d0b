/*
 * Holds a plane as a point on it plus a normal vector, with exact field-by-field equality.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Плоскость в пространстве модели: точка на плоскости и нормаль.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Plane3D : IEquatable<Plane3D>
{
    /// <summary>
    /// The normal is stored exactly as passed; this constructor neither normalizes nor checks it.
    /// </summary>
    public Plane3D(in Position3D origin, in Vector3 normal)
    {
        Origin = origin;
        Normal = normal;
    }

    public Position3D Origin { get; }

    public Vector3 Normal { get; }

    public bool Equals(Plane3D other) => Origin.Equals(other.Origin) && Normal.Equals(other.Normal);

    public override bool Equals(object? obj) => obj is Plane3D other && Equals(other);

    /// <summary>
    /// Hashes the same two fields Equals compares, so equal planes hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Origin, Normal);
}
