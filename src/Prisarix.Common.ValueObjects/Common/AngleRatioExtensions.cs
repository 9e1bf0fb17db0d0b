using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Отношение и сравнение углов.
/// </summary>
public static class AngleRatioExtensions
{
    extension(Angle angle)
    {
        /// <summary>
        /// Отношение углов.
        /// </summary>
        public static double operator /(Angle left, Angle right) => left.Radians / right.Radians;

        /// <summary>
        /// Меньше ли угол другого или равен ему с допуском.
        /// </summary>
        public bool LessThanOrEqual(Angle other, Angle epsilon) => angle.Radians.LessOrEqual(other.Radians, epsilon.Radians);
    }
}
