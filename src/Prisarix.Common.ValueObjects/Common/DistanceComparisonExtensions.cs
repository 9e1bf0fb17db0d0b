using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Порядок <see cref="Distance"/> с допуском.
/// </summary>
public static class DistanceComparisonExtensions
{
    extension(Distance distance)
    {
        /// <summary>
        /// Больше ли расстояние другого более чем на <paramref name="epsilon"/>.
        /// </summary>
        public bool GreaterThan(Distance other, Distance epsilon) => distance.Meter.GreaterThan(other.Meter, epsilon.Meter);

        /// <summary>
        /// Меньше ли расстояние другого более чем на <paramref name="epsilon"/>.
        /// </summary>
        public bool LessThan(Distance other, Distance epsilon) => distance.Meter.LessThan(other.Meter, epsilon.Meter);

        /// <summary>
        /// Меньше ли расстояние другого более чем на <see cref="Meter.Epsilon"/>.
        /// </summary>
        public bool LessThan(Distance other) => distance.LessThan(other, Distance.Epsilon);

        /// <summary>
        /// Меньше ли расстояние другого или отличается от него не больше чем на <paramref name="epsilon"/>.
        /// </summary>
        public bool LessThanOrEqual(Distance other, Distance epsilon) => distance.Meter.LessThanOrEqual(other.Meter, epsilon.Meter);
    }
}
