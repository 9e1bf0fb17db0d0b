using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Точность сравнения и арифметика <see cref="Distance"/>.
/// </summary>
public static class DistanceExtensions
{
    extension(Distance)
    {
        /// <summary>
        /// Точность сравнения расстояний: <see cref="Meter.Epsilon"/>.
        /// </summary>
        public static Distance Epsilon => Distance.CreateOrThrow(Meter.Epsilon);

        /// <summary>
        /// Наибольшее расстояние: <see cref="Meter.MaxValue"/>.
        /// </summary>
        public static Distance MaxValue => Distance.CreateOrThrow(Meter.MaxValue);

        /// <summary>
        /// Наименьшее расстояние: <see cref="Meter.MinValue"/>.
        /// </summary>
        public static Distance MinValue => Distance.CreateOrThrow(Meter.MinValue);

        public static SquareMeter operator *(Distance left, Distance right) => left.Meter * right.Meter;

        public static Distance operator +(Distance left, Distance right) => Distance.CreateOrThrow(left.Meter + right.Meter);
        public static Meter operator /(Distance distance, double divisor) => distance.Meter / divisor;
        public static double operator /(Distance distance, Length length) => distance.Meter / length.Meter;
        public static double operator /(Distance left, Distance right) => left.Meter / right.Meter;

        /// <summary>
        /// Меньшее из двух расстояний.
        /// </summary>
        public static Distance Min(Distance first, Distance second) => first.Meter <= second.Meter ? first : second;
    }

    /// <summary>
    /// Истина, если расстояния отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Distance distance, Distance other, Distance epsilon) =>
        distance.Meter.Equals(other.Meter, epsilon.Meter);

    /// <summary>
    /// Истина, если расстояние больше другого или отличается от него не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool GreaterThanOrEqual(this Distance distance, Distance other, Distance epsilon) =>
        distance.Meter.GreaterThanOrEqual(other.Meter, epsilon.Meter);
}
