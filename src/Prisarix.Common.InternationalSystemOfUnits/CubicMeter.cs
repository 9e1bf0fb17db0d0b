/*
 * Represents a volume in cubic metres as an immutable double and links it to lengths and areas
 * through division. Each operator passes its number into the constructor of the type it returns,
 * and for CubicMeter that constructor applies the IsInfinityOrNaN guard. Equality has an exact
 * form, which == and != use, and a tolerance form that takes the epsilon to apply. The limits and
 * Epsilon are drawn from the shared constants.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Кубический метр
    /// </summary>
    [PublicAPI]
    public readonly struct CubicMeter : IEquatable<CubicMeter>
    {
        /// <summary>
        /// Максимально возможное значение объёма в кубических метрах
        /// </summary>
        public static readonly CubicMeter MaxValue = new(InternationalSystemOfUnitsConstants.CubicMeter.MaxValue);

        /// <summary>
        /// Минимально возможное значение объёма в кубических метрах
        /// </summary>
        public static readonly CubicMeter MinValue = new(InternationalSystemOfUnitsConstants.CubicMeter.MinValue);

        /// <summary>
        /// Наибольшая допустимая погрешность округления числа типа CubicMeter
        /// используемая по умолчанию
        /// </summary>
        public static readonly CubicMeter Epsilon = new(InternationalSystemOfUnitsConstants.CubicMeter.Epsilon);

        /// <summary>
        /// Состояние полного отсутствия объёма в кубических метрах
        /// </summary>
        public static readonly CubicMeter Zero = new(0.0);

        /// <summary>
        /// Volume in cubic metres. default(CubicMeter) leaves it at 0.0, which equals Zero.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="value">Значение</param>
        internal CubicMeter(double value)
        {
            // Every volume created by the operators below reaches this guard, including results of
            // scaling and division.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);

            Value = value;
        }

        #region Операторы математики

        [Pure]
        public static CubicMeter operator +(CubicMeter left, CubicMeter right) => new(left.Value + right.Value);

        [Pure]
        public static CubicMeter operator -(CubicMeter left, CubicMeter right) => new(left.Value - right.Value);

        [Pure]
        public static CubicMeter operator -(CubicMeter cubicMeter) => new(-cubicMeter.Value);

        [Pure]
        public static CubicMeter operator *(CubicMeter cubicMeter, double scalar) => new(cubicMeter.Value * scalar);

        [Pure]
        public static CubicMeter operator *(double scalar, CubicMeter cubicMeter) => new(cubicMeter.Value * scalar);

        [Pure]
        public static CubicMeter operator /(CubicMeter cubicMeter, double scalar) => new(cubicMeter.Value / scalar);

        /// <summary>
        /// Two volumes give a bare double ratio, e.g. 10 m³ / 4 m³ = 2.5, with no guard applied.
        /// </summary>
        [Pure]
        public static double operator /(CubicMeter left, CubicMeter right) => left.Value / right.Value;

        /// <summary>
        /// Volume over length gives area: 12 m³ / 3 m builds a SquareMeter of 4.
        /// </summary>
        [Pure]
        public static SquareMeter operator /(CubicMeter cubicMeter, Meter meter) => new(cubicMeter.Value / meter.Value);

        /// <summary>
        /// Volume over area gives length: 12 m³ / 4 m² builds a Meter of 3.
        /// </summary>
        [Pure]
        public static Meter operator /(CubicMeter cubicMeter, SquareMeter squareMeter) => new(cubicMeter.Value / squareMeter.Value);

        #endregion Операторы математики

        #region Операторы сравнения

        public static bool operator <(CubicMeter left, CubicMeter right) => left.Value < right.Value;

        [Pure]
        public static bool operator >(CubicMeter left, CubicMeter right) => left.Value > right.Value;

        /// <summary>
        /// Сравнение объектов
        /// </summary>
        /// <param name="other">Второй объект</param>
        /// <param name="epsilon">Погрешность округлений</param>
        /// <returns>
        /// Истина, если равны в пределах погрешности округлений
        /// </returns>
        public bool Equals(CubicMeter other, CubicMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        public bool Equals(CubicMeter other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is CubicMeter a && Equals(a);

        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// == relies on the exact Equals, so 0.1 m³ + 0.2 m³ == 0.3 m³ is false. A tolerant
        /// comparison goes through the Equals overload that takes epsilon.
        /// </summary>
        public static bool operator ==(CubicMeter left, CubicMeter right) => left.Equals(right);

        public static bool operator !=(CubicMeter left, CubicMeter right) => !left.Equals(right);

        #endregion Операторы сравнения
    }
}
