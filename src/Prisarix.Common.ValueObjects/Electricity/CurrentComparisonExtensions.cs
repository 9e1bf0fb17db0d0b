using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сравнение <see cref="Current"/> с допуском.
/// </summary>
public static class CurrentComparisonExtensions
{
    extension(Current current)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Ampere.Epsilon"/>.
        /// </summary>
        public static Ampere Epsilon => Ampere.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Current other, Ampere epsilon) => current.Ampere.GreaterThan(other.Ampere, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Current current, Current other, Ampere epsilon) => current.Ampere.Equals(other.Ampere, epsilon);
}
