using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Безразмерный вектор в пространстве (направление, ось).
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Vector3 : IEquatable<Vector3>
{
    /// <summary>
    /// Единичные векторы осей X, Y и Z (поля: их передают по ссылке, <c>in</c>).
    /// </summary>
    public static readonly Vector3 XAxis = new(1, 0, 0);
    public static readonly Vector3 YAxis = new(0, 1, 0);
    public static readonly Vector3 ZAxis = new(0, 0, 1);

    public Vector3(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }

    public bool Equals(Vector3 other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    /// <summary>
    /// Равенство покомпонентно с допуском <paramref name="epsilon"/>.
    /// </summary>
    public bool Equals(Vector3 other, double epsilon) =>
        X.EqualsWithEpsilon(other.X, epsilon) && Y.EqualsWithEpsilon(other.Y, epsilon) && Z.EqualsWithEpsilon(other.Z, epsilon);

    /// <summary>
    /// Вектор противоположного направления.
    /// </summary>
    public static Vector3 operator -(Vector3 vector) => new(-vector.X, -vector.Y, -vector.Z);

    public override bool Equals(object? obj) => obj is Vector3 other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(X, Y, Z);

    public override string ToString() => $"({X}; {Y}; {Z})";
}
