/*
 * Kilogram wraps one double as a mass. All arithmetic builds its result through the internal
 * constructor, so each stored value first passes the infinity/NaN guard. The exception is
 * default(Kilogram), which skips the constructor and holds 0. The plain operators and Equals
 * compare raw doubles, while the overloads that take an epsilon pass tolerant checks to extension
 * methods on double. Dividing by a Meter yields a KilogramPerMeter, and dividing by a
 * KilogramPerMeter yields a Meter; these are the only cross-type operators this struct declares.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct Kilogram : IEquatable<Kilogram> {
        /// <summary>
        /// The mass in kilograms. It is internal rather than public, which is how the sibling unit
        /// structs read each other's Value in their cross-type operators.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Internal, so public code obtains masses from the static fields and the operators. Each
        /// of those goes through this guard before Value is set.
        /// </summary>
        internal Kilogram(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// The bounds come from InternationalSystemOfUnitsConstants. These static fields are
        /// initialized in textual order, and each runs through the constructor guard like any other
        /// value.
        /// </summary>
        public static readonly Kilogram MaxValue = new Kilogram(InternationalSystemOfUnitsConstants.Kilogram.MaxValue);
        public static readonly Kilogram MinValue = new Kilogram(InternationalSystemOfUnitsConstants.Kilogram.MinValue);
        /// <summary>
        /// A ready tolerance to pass as the epsilon argument, as in a.Equals(b, Kilogram.Epsilon).
        /// No comparison uses it unless the caller passes it.
        /// </summary>
        public static readonly Kilogram Epsilon  = new Kilogram(1e-6);
        public static readonly Kilogram Zero     = new Kilogram(0);

        #region Арифметические операции

        /// <summary>
        /// Nothing clamps the result to MaxValue or MinValue. A finite sum beyond them is stored as
        /// it is; only the constructor's infinity/NaN guard applies.
        /// </summary>
        public static Kilogram operator +(Kilogram left, Kilogram right) {
            return new Kilogram(left.Value + right.Value);
        }

        public static Kilogram operator -(Kilogram left, Kilogram right) {
            return new Kilogram(left.Value - right.Value);
        }

        public static Kilogram operator -(Kilogram kilogram) {
            return new Kilogram(-kilogram.Value);
        }

        public static Kilogram operator *(Kilogram kilogram, double scale) {
            return new Kilogram(kilogram.Value * scale);
        }

        public static Kilogram operator *(double scale, Kilogram kilogram) {
            return new Kilogram(scale * kilogram.Value);
        }

        /// <summary>
        /// Dividing by 0.0 gives ±Infinity, or NaN for 0/0, under double rules. That value reaches
        /// the constructor guard rather than raising DivideByZeroException here.
        /// </summary>
        public static Kilogram operator /(Kilogram kilogram, double scale) {
            return new Kilogram(kilogram.Value / scale);
        }

        /// <summary>
        /// The ratio of two masses has no unit, so it is returned as a bare double with no guard.
        /// For example, 6 kg / 2 kg = 3, while 6 kg / Zero returns Infinity to the caller.
        /// </summary>
        public static double operator /(Kilogram left, Kilogram right) {
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы

        /// <summary>
        /// Mass over length gives linear density, for example 10 kg / 4 m = 2.5 kg/m. There is no
        /// zero check; a zero Meter produces Infinity or NaN, which the KilogramPerMeter
        /// constructor guard receives.
        /// </summary>
        public static KilogramPerMeter operator /(Kilogram kilogram, Meter meter) {
            return new KilogramPerMeter(kilogram.Value / meter.Value);
        }

        public static Meter operator /(Kilogram kilogram, KilogramPerMeter kilogramPerMeter) {
            // The divisor is rejected when it lies within KilogramPerMeter.Epsilon of zero, not
            // only when it is exactly 0. The exception message is just the parameter name.
            if (kilogramPerMeter.Equals(KilogramPerMeter.Zero, KilogramPerMeter.Epsilon)) throw new DivideByZeroException(nameof(kilogramPerMeter));

            return new Meter(kilogram.Value / kilogramPerMeter.Value);
        }

        #endregion

        #region Операторы сравнения

        /// <summary>
        /// A strict comparison with no tolerance. This struct declares only &lt; and &gt;, with no
        /// &lt;= or &gt;=.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Kilogram left, in Kilogram right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Kilogram left, in Kilogram right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// The tolerant form: whether "greater" allows a margin is decided by the Greater
        /// extension, with epsilon.Value as the margin.
        /// </summary>
        [Pure]
        public bool GreaterThan(Kilogram other, Kilogram epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(Kilogram other, Kilogram epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThan(Kilogram other, Kilogram epsilon) {
            return Value.Less(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThanOrEqual(Kilogram other, Kilogram epsilon) {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // Invariant culture makes 1.5 kg print as "1.5" under any current culture. No unit
            // suffix is added.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region IEquatable<Kilogram>

        /// <summary>
        /// Exact double equality, so 0.1 + 0.2 (stored as 0.30000000000000004) is not equal to 0.3
        /// here. The epsilon overload below is for such cases.
        /// </summary>
        public bool Equals(Kilogram other) {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is Kilogram other && Equals(other);
        }

        /// <summary>
        /// The hash follows the exact Equals, so two masses that are equal only within an epsilon
        /// may hash differently.
        /// </summary>
        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        [Pure]
        public bool Equals(Kilogram other, Kilogram epsilon) {
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        #endregion

        #region Методы

        [Pure]
        public static Kilogram Abs(Kilogram kilogram) {
            // The result is never negative and is rebuilt through the guarded constructor.
            return new Kilogram(Math.Abs(kilogram.Value));
        }

        #endregion

        #region МАКСИМУМ и МИНИМУМ

        /// <summary>Выбирает наибольшее значение из двух указанных <see cref="Kilogram"/>.</summary>
        /// <param name="left">Значение <see cref="Kilogram"/>.</param>
        /// <param name="right">Значение <see cref="Kilogram"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Kilogram Max(Kilogram left, Kilogram right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>Выбирает наименьшее значение из двух указанных <see cref="Kilogram"/>.</summary>
        /// <param name="left">Значение <see cref="Kilogram"/>.</param>
        /// <param name="right">Значение <see cref="Kilogram"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Kilogram Min(Kilogram left, Kilogram right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
