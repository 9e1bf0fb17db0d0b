using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="PrincipalAngle"/> с допуском.
/// </summary>
public static class PrincipalAngleComparisonExtensions
{
    extension(PrincipalAngle principalAngle)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Radian.Epsilon"/>.
        /// </summary>
        public static Radian Epsilon => Radian.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(PrincipalAngle other, Radian epsilon) => principalAngle.Radian.GreaterThan(other.Radian, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this PrincipalAngle principalAngle, PrincipalAngle other, Radian epsilon) => principalAngle.Radian.Equals(other.Radian, epsilon);
}
