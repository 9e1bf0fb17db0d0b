/*
 * Wraps a luminance in candela per square metre as an immutable double, keeping it apart from
 * other quantities in signatures and arithmetic. Adding, subtracting, negating, or scaling by a
 * double all create the result via the internal constructor, so the IsInfinityOrNaN guard sees
 * every luminance this type produces. Exact comparisons (<, >, Equals, GetHashCode) use the double
 * directly. The GreaterThan, LessThan and two-argument Equals methods defer to Prisarix.Extensions
 * with a tolerance supplied by the caller, and Epsilon is the default one.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Кандела на квадратный метр
    /// </summary>
    [PublicAPI]
    public readonly struct CandelaPerSquareMeter : IEquatable<CandelaPerSquareMeter>
    {
        /// <summary>
        /// Максимально возможное значение яркости
        /// </summary>
        public static readonly CandelaPerSquareMeter MaxValue = new(9.007199254740991E+15);

        /// <summary>
        /// Минимально возможное значение яркости
        /// </summary>
        public static readonly CandelaPerSquareMeter MinValue = new(-9.007199254740991E+15);

        /// <summary>
        /// Наибольшая допустимая погрешность округления числа типа
        /// CandelaPerSquareMeter используемая по умолчанию
        /// </summary>
        public static readonly CandelaPerSquareMeter Epsilon = new(1E-06);

        /// <summary>
        /// Состояние отсутствия яркости
        /// </summary>
        public static readonly CandelaPerSquareMeter Zero = new(0.0);

        /// <summary>
        /// Stored luminance. default(CandelaPerSquareMeter) skips the constructor and leaves 0.0
        /// here, the same as Zero.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Only this assembly can call it. Other code derives values from the public statics and
        /// operators, e.g. Zero + Epsilon * 4 gives 4E-06 cd/m².
        /// </summary>
        internal CandelaPerSquareMeter(double value)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);

            Value = value;
        }

        /// <summary>
        /// Example: 120 cd/m² + 80 cd/m² builds new(200.0), and that sum is checked by the guard
        /// again.
        /// </summary>
        public static CandelaPerSquareMeter operator +(CandelaPerSquareMeter left, CandelaPerSquareMeter right) => new(left.Value + right.Value);

        public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter left, CandelaPerSquareMeter right) => new(left.Value - right.Value);

        public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter candelaPerSquareMeter) => new(-candelaPerSquareMeter.Value);

        public static CandelaPerSquareMeter operator *(CandelaPerSquareMeter candelaPerSquareMeter, double scale) => new(candelaPerSquareMeter.Value * scale);

        public static CandelaPerSquareMeter operator *(double scale, CandelaPerSquareMeter candelaPerSquareMeter) => new(scale * candelaPerSquareMeter.Value);

        public static CandelaPerSquareMeter operator /(CandelaPerSquareMeter candelaPerSquareMeter, double scale) => new(candelaPerSquareMeter.Value / scale);

        /// <summary>
        /// Dimensionless ratio, e.g. 300 / 150 = 2.0. It is returned as a double and skips the
        /// constructor guard.
        /// </summary>
        public static double operator /(CandelaPerSquareMeter left, CandelaPerSquareMeter right) => left.Value / right.Value;

        /// <summary>
        /// Passing by in reference avoids copying the readonly struct for the comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value < right.Value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right) => left.Value > right.Value;

        /// <summary>
        /// Tolerance comparisons use epsilon.Value from the argument, not the static Epsilon, so a
        /// tolerance must be supplied on each call.
        /// </summary>
        [Pure]
        public bool GreaterThan(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

        [Pure]
        public bool GreaterThanOrEqual(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon) => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        #region IEquatable<CandelaPerSquareMeter>

        /// <summary>
        /// Uses double.Equals, so values that differ only in the last bit count as unequal.
        /// GetHashCode below hashes the same raw double.
        /// </summary>
        public bool Equals(CandelaPerSquareMeter other) => Value.Equals(other.Value);

        /// <summary>
        /// Boxed values of other types, including other unit structs holding the same number,
        /// return false because the type test fails first.
        /// </summary>
        public override bool Equals(object obj) => obj is CandelaPerSquareMeter a && Equals(a);

        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Допустимый интервал, в котором будет выполняться сравнение
        /// </summary>
        /// <param name="other">Второй объект</param>
        /// <param name="epsilon">Погрешность округлений</param>
        [Pure]
        public bool Equals(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        #endregion IEquatable<CandelaPerSquareMeter>

        /// <summary>
        /// Abs(-50 cd/m²) builds 50 cd/m². Max and Min below compare raw values and return right
        /// when both are equal.
        /// </summary>
        [Pure]
        public static CandelaPerSquareMeter Abs(CandelaPerSquareMeter candelaPerSquareMeter) => new(Math.Abs(candelaPerSquareMeter.Value));

        /// <summary>
        /// Наибольшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static CandelaPerSquareMeter Max(CandelaPerSquareMeter left, CandelaPerSquareMeter right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// Наименьшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static CandelaPerSquareMeter Min(CandelaPerSquareMeter left, CandelaPerSquareMeter right) => left.Value < right.Value ? left : right;
    }
}
