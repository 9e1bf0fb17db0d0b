using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Арифметика и сравнение <see cref="SpaceVector"/>: сложение, вычитание, сдвиг точки на вектор.
/// </summary>
public static class SpaceVectorCalculationExtensions
{
    extension(SpaceVector)
    {
        /// <summary>
        /// Сумма смещений.
        /// </summary>
        public static SpaceVector operator +(SpaceVector left, SpaceVector right) => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        /// <summary>
        /// Разность смещений.
        /// </summary>
        public static SpaceVector operator -(SpaceVector left, SpaceVector right) => new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        /// <summary>
        /// Обратное смещение.
        /// </summary>
        public static SpaceVector operator -(SpaceVector vector) => new(-vector.X, -vector.Y, -vector.Z);
    }

    extension(Position3D)
    {
        /// <summary>
        /// Точка, сдвинутая на смещение.
        /// </summary>
        public static Position3D operator +(Position3D position, SpaceVector offset) => new(position.X + offset.X, position.Y + offset.Y, position.Z + offset.Z);

        /// <summary>
        /// Смещение от <paramref name="from"/> к <paramref name="to"/>.
        /// </summary>
        public static SpaceVector operator -(Position3D to, Position3D from) => new(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
    }

    /// <summary>
    /// Истина, если длина вектора не больше <see cref="Meter.Epsilon"/>.
    /// </summary>
    public static bool IsZero(this in SpaceVector vector) =>
        new Vector3(vector.X.Value, vector.Y.Value, vector.Z.Value).IsZero(Meter.Epsilon.Value);

    /// <summary>
    /// Истина, если каждая составляющая отличается не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this SpaceVector vector, in SpaceVector other, Meter epsilon) =>
        vector.X.Equals(other.X, epsilon) && vector.Y.Equals(other.Y, epsilon) && vector.Z.Equals(other.Z, epsilon);
}
