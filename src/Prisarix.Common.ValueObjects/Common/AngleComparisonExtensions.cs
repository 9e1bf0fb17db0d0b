using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Angle"/> с допуском.
/// </summary>
public static class AngleComparisonExtensions
{
    extension(Angle angle)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Radian.Epsilon"/>.
        /// </summary>
        public static Angle Epsilon => new(Radian.Epsilon);

        /// <summary>
        /// Больше ли угол другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Angle other, Angle epsilon) => angle.Radians.Greater(other.Radians, epsilon.Radians);

        /// <summary>
        /// Меньше ли угол другого более чем на допуск.
        /// </summary>
        public bool LessThan(Angle other, Angle epsilon) => angle.Radians.Less(other.Radians, epsilon.Radians);
    }

    /// <summary>
    /// Истина, если углы отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Angle angle, Angle other, Angle epsilon) => angle.Radians.EqualsWithEpsilon(other.Radians, epsilon.Radians);
}
