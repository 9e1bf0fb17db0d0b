namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Арифметика <see cref="Position3D"/>.
/// </summary>
public static class Position3DCalculationExtensions
{
    extension(Position3D)
    {
        /// <summary>
        /// Сдвиг точки на координаты другой точки (например, на перенос матрицы трансформации).
        /// </summary>
        public static Position3D operator +(Position3D left, Position3D right) => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }
}
