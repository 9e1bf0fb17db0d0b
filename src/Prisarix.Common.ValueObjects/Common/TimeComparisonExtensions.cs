using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Time"/> с допуском.
/// </summary>
public static class TimeComparisonExtensions
{
    extension(Time time)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Second.Epsilon"/>.
        /// </summary>
        public static Second Epsilon => Second.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Time other, Second epsilon) => time.Second.GreaterThan(other.Second, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Time time, Time other, Second epsilon) => time.Second.Equals(other.Second, epsilon);
}
