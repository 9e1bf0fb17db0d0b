using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Оси, длина, нормирование, скалярное и векторное произведения <see cref="Vector3"/>.
/// </summary>
public static class Vector3GeometryExtensions
{
    extension(Vector3)
    {
        /// <summary>
        /// Нулевой вектор.
        /// </summary>
        public static Vector3 Zero => new(0, 0, 0);
    }

    public static double Length(this in Vector3 vector) =>
        Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z);

    /// <summary>
    /// Истина, если длина вектора не больше <paramref name="epsilon"/>.
    /// </summary>
    public static bool IsZero(this in Vector3 vector, double epsilon = DoubleExtensions.DefaultEpsilon) =>
        vector.Length() <= epsilon;

    /// <summary>
    /// Вектор той же длины 1 и того же направления; вектор не длиннее <paramref name="epsilon"/>
    /// считается нулевым, и с ним поступают по <paramref name="zeroVectorStrategy"/>.
    /// </summary>
    public static Vector3 Normalize(
        this in Vector3 vector,
        ZeroVectorStrategy zeroVectorStrategy = ZeroVectorStrategy.Throw,
        double epsilon = DoubleExtensions.DefaultEpsilon)
    {
        var length = vector.Length();
        if (length <= epsilon)
        {
            return zeroVectorStrategy == ZeroVectorStrategy.DoNothing
                ? vector
                : throw new InvalidOperationException("A zero vector cannot be normalized.");
        }

        return new Vector3(vector.X / length, vector.Y / length, vector.Z / length);
    }

    /// <summary>
    /// Вектор длины 1 того же направления; нулевой вектор возвращается как есть.
    /// </summary>
    public static Vector3 NormalizeIfNotZero(this in Vector3 vector) => vector.Normalize(ZeroVectorStrategy.DoNothing);

    public static double DotProduct(this in Vector3 left, in Vector3 right) =>
        left.X * right.X + left.Y * right.Y + left.Z * right.Z;

    /// <summary>
    /// Векторное произведение по правилу правой руки: X × Y = Z.
    /// </summary>
    public static Vector3 CrossProduct(this in Vector3 left, in Vector3 right) =>
        new(left.Y * right.Z - left.Z * right.Y,
            left.Z * right.X - left.X * right.Z,
            left.X * right.Y - left.Y * right.X);

    /// <summary>
    /// Косинус угла между векторами; 0, если один из них не длиннее <paramref name="epsilon"/>.
    /// </summary>
    public static double CosAngleTo(this in Vector3 vector, in Vector3 other, double epsilon = DoubleExtensions.DefaultEpsilon)
    {
        var length = vector.Length();
        var otherLength = other.Length();
        return length <= epsilon || otherLength <= epsilon ? 0 : vector.DotProduct(other) / (length * otherLength);
    }

    /// <summary>
    /// Угол между векторами, от 0 до пи.
    /// </summary>
    public static Angle AngleTo(this in Vector3 vector, in Vector3 other) =>
        new(Math.Atan2(vector.CrossProduct(other).Length(), vector.DotProduct(other)));

    /// <summary>
    /// Угол между векторами, от 0 до пи, по косинусу <see cref="CosAngleTo"/> (прямой, если один из них не
    /// длиннее <paramref name="epsilon"/>).
    /// </summary>
    public static Angle AngleTo(this in Vector3 vector, in Vector3 other, double epsilon) =>
        Angle.Acos(Math.Clamp(vector.CosAngleTo(other, epsilon), -1d, 1d));

    /// <summary>
    /// Угол поворота от вектора к <paramref name="other"/> вокруг <paramref name="axis"/>, от -пи до пи:
    /// против часовой стрелки, если смотреть с конца оси, положительный, по часовой — отрицательный.
    /// </summary>
    public static Angle AngleTo(this in Vector3 vector, in Vector3 other, in Vector3 axis) =>
        new(Math.Atan2(vector.CrossProduct(other).DotProduct(axis.Normalize()), vector.DotProduct(other)));
}
