/*
 * Models a volumetric flow rate as an immutable double in cubic metres per second and ties it to
 * area and speed by division. Results of addition, subtraction, negation and double scaling are
 * rebuilt through the internal constructor, so its IsInfinityOrNaN guard runs on each of them.
 * Dividing by an area or a speed hands the quotient to the MeterPerSecond or SquareMeter
 * constructor instead. Ordering is available both as exact < and > on the raw double and as
 * tolerance-based methods that take the epsilon to apply, with Epsilon coming from the shared
 * constants.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Куб метр в секунду
    /// </summary>
    [PublicAPI]
    public readonly struct CubicMeterPerSecond : IEquatable<CubicMeterPerSecond>
    {
        /// <summary>
        /// Максимально возможное значение расхода
        /// </summary>
        public static readonly CubicMeterPerSecond MaxValue = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.MaxValue);

        /// <summary>
        /// Минимально возможное значение расхода
        /// </summary>
        public static readonly CubicMeterPerSecond MinValue = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.MinValue);

        /// <summary>
        /// Наибольшая допустимая погрешность округления числа типа
        /// CubicMeterPerSecond используемая по умолчанию
        /// </summary>
        public static readonly CubicMeterPerSecond Epsilon = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.Epsilon);

        /// <summary>
        /// Состояние полного отсутствия расхода
        /// </summary>
        public static readonly CubicMeterPerSecond Zero = new(0.0);

        /// <summary>
        /// Flow in m³/s. default(CubicMeterPerSecond) holds 0.0 without running the constructor and
        /// equals Zero.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Internal, so code outside this assembly obtains flows only from the static values and
        /// the operators that return this type.
        /// </summary>
        internal CubicMeterPerSecond(double value)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);

            Value = value;
        }

        public static CubicMeterPerSecond operator +(CubicMeterPerSecond left, CubicMeterPerSecond right) => new(left.Value + right.Value);

        public static CubicMeterPerSecond operator -(CubicMeterPerSecond left, CubicMeterPerSecond right) => new(left.Value - right.Value);

        public static CubicMeterPerSecond operator -(CubicMeterPerSecond cubicMeterPerSecond) => new(-cubicMeterPerSecond.Value);

        /// <summary>
        /// For example, 2 m³/s * 1.5 builds 3 m³/s through the guarded constructor.
        /// </summary>
        public static CubicMeterPerSecond operator *(CubicMeterPerSecond cubicMeterPerSecond, double scale) => new(cubicMeterPerSecond.Value * scale);

        public static CubicMeterPerSecond operator *(double scale, CubicMeterPerSecond cubicMeterPerSecond) => new(scale * cubicMeterPerSecond.Value);

        public static CubicMeterPerSecond operator /(CubicMeterPerSecond cubicMeterPerSecond, double scale) => new(cubicMeterPerSecond.Value / scale);

        /// <summary>
        /// Ratio of two flows as a plain double, e.g. 9 / 3 = 3.0. It does not pass the constructor
        /// guard.
        /// </summary>
        public static double operator /(CubicMeterPerSecond left, CubicMeterPerSecond right) => left.Value / right.Value;

        /// <summary>
        /// Flow divided by cross-section area gives mean speed: 6 m³/s / 2 m² = 3 m/s.
        /// </summary>
        public static MeterPerSecond operator /(CubicMeterPerSecond left, SquareMeter right) => new(left.Value / right.Value);

        /// <summary>
        /// Flow divided by speed gives the area: 6 m³/s / 3 m/s = 2 m².
        /// </summary>
        public static SquareMeter operator /(CubicMeterPerSecond left, MeterPerSecond right) => new(left.Value / right.Value);

        /// <summary>
        /// The readonly struct is passed by in reference, so no copy is made for the comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value < right.Value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in CubicMeterPerSecond left, in CubicMeterPerSecond right) => left.Value > right.Value;

        /// <summary>
        /// The tolerance is epsilon.Value. The static Epsilon is not applied unless the caller
        /// passes it.
        /// </summary>
        [Pure]
        public bool GreaterThan(CubicMeterPerSecond other, CubicMeterPerSecond epsilon) => Value.Greater(other.Value, epsilon.Value);

        [Pure]
        public bool GreaterThanOrEqual(CubicMeterPerSecond other, CubicMeterPerSecond epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(CubicMeterPerSecond other, CubicMeterPerSecond epsilon) => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(CubicMeterPerSecond other, CubicMeterPerSecond epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Invariant culture keeps the decimal point fixed, so 1.5 prints as "1.5" under any
        /// current culture.
        /// </summary>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        #region IEquatable<CubicMeterPerSecond>

        public bool Equals(CubicMeterPerSecond other) => Value.Equals(other.Value);

        /// <summary>
        /// A boxed value of another unit type holding the same number is not equal, because the
        /// type test fails first.
        /// </summary>
        public override bool Equals(object obj) => obj is CubicMeterPerSecond a && Equals(a);

        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Допустимый интервал, в котором будет выполняться сравнение
        /// </summary>
        /// <param name="other">Второй объект</param>
        /// <param name="epsilon">Погрешность округлений</param>
        [Pure]
        public bool Equals(CubicMeterPerSecond other, CubicMeterPerSecond epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        #endregion IEquatable<CubicMeterPerSecond>

        /// <summary>
        /// Abs(-4 m³/s) builds 4 m³/s. Max and Min below return right whenever both values are
        /// equal.
        /// </summary>
        [Pure]
        public static CubicMeterPerSecond Abs(CubicMeterPerSecond cubicMeterPerSecond) => new(Math.Abs(cubicMeterPerSecond.Value));

        /// <summary>
        /// Наибольшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static CubicMeterPerSecond Max(CubicMeterPerSecond left, CubicMeterPerSecond right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// Наименьшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static CubicMeterPerSecond Min(CubicMeterPerSecond left, CubicMeterPerSecond right) => left.Value < right.Value ? left : right;
    }
}
