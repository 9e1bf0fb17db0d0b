/*
 * Meter wraps one double as a length and acts as the hub that links the other unit structs. Length
 * times length gives SquareMeter, length over Second gives MeterPerSecond, length over
 * MeterPerSecond gives Second, and length times KilogramPerMeter gives Kilogram. Every value goes
 * through the internal constructor's infinity/NaN guard, except default(Meter), which holds 0.
 * Unlike the sibling structs, Meter also declares >= and <=, a LessThanZero test, and a LessThan
 * that is written out here instead of delegating to an extension.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct Meter : IEquatable<Meter> {
        /// <summary>
        /// The length in metres. The sibling structs read it in their operators, for example
        /// Kilogram / Meter.
        /// </summary>
        internal readonly double Value;

        internal Meter(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// MaxValue and MinValue are literals of equal magnitude and opposite sign. Nothing in the
        /// operators checks results against them.
        /// </summary>
        public static readonly Meter MaxValue = new Meter(9.007199254740991e+15);
        public static readonly Meter MinValue = new Meter(-9.007199254740991e+15);
        /// <summary>
        /// The default length tolerance for callers: lengths within 0.0001 of each other count as
        /// equal under LessThan below.
        /// </summary>
        public static readonly Meter Epsilon  = new Meter(0.0001);
        public static readonly Meter Zero     = new Meter(0);

        #region Арифметические операции

        public static Meter operator +(Meter left, Meter right) {
            return new Meter(left.Value + right.Value);
        }

        public static Meter operator -(Meter left, Meter right) {
            // For example, 2 m - 5 m gives -3 m; a negative length is allowed.
            return new Meter(left.Value - right.Value);
        }

        public static Meter operator -(Meter meter) {
            return new Meter(-meter.Value);
        }

        public static Meter operator *(Meter meter, double scale) {
            return new Meter(meter.Value * scale);
        }

        public static Meter operator *(double scale, Meter meter) {
            return new Meter(scale * meter.Value);
        }

        public static Meter operator /(Meter meter, double scale) {
            return new Meter(meter.Value / scale);
        }

        public static double operator /(Meter left, Meter right) {
            // A unitless ratio returned as a raw double. For example, 9 m / 3 m = 3, and a zero
            // divisor returns Infinity or NaN unguarded.
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы

        /// <summary>
        /// For example, 4 m * 2.5 kg/m = 10 kg, the same as KilogramPerMeter * Meter in the other
        /// order.
        /// </summary>
        public static Kilogram operator *(Meter meter, KilogramPerMeter kilogramPerMeter) {
            return new Kilogram(meter.Value * kilogramPerMeter.Value);
        }

        /// <summary>
        /// For example, 3 m * 4 m gives a 12 m² SquareMeter.
        /// </summary>
        public static SquareMeter operator *(Meter left, Meter right) {
            return new SquareMeter(left.Value * right.Value);
        }

        /// <summary>
        /// For example, 100 m / 20 s gives 5 m/s. No zero check is made here, so a zero Second
        /// yields Infinity or NaN, which goes to the MeterPerSecond constructor's guard.
        /// </summary>
        public static MeterPerSecond operator /(Meter meter, Second second) {
            return new MeterPerSecond(meter.Value / second.Value);
        }

        /// <summary>
        /// For example, 100 m / 5 m/s gives 20 s. The quotient goes straight to the Second
        /// constructor with no zero check here, unlike Kilogram / KilogramPerMeter.
        /// </summary>
        public static Second operator /(Meter meter, MeterPerSecond meterPerSecond) {
            return new Second(meter.Value / meterPerSecond.Value);
        }

        #endregion

        #region Операторы сравнения

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Meter left, in Meter right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Meter left, in Meter right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// A raw, non-tolerant comparison. Note that &lt;= takes its operands by value rather than
        /// by in; the result is the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >=(in Meter left, in Meter right) {
            return left.Value >= right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <=(Meter left, Meter right) {
            return left.Value <= right.Value;
        }

        [Pure]
        public bool GreaterThan(Meter other, Meter epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(Meter other, Meter epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool LessThan(in Meter other, in Meter epsilon) {
            // If the two lengths are within epsilon of each other, they are treated as equal and
            // the result is false; otherwise a strict < decides. For example, with epsilon 0.0001,
            // 1.0 vs 1.00005 gives false (difference 0.00005), and 1.0 vs 1.001 gives true.
            if (Math.Abs(Value - other.Value) <= epsilon.Value) return false;

            return Value < other.Value;
        }

        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool LessThanZero() {
            // A strict test with no tolerance, so -0.00001 counts as below zero even though it is
            // within Epsilon of Zero.
            return Value < 0;
        }

        [Pure]
        public bool LessThanOrEqual(Meter other, Meter epsilon) {
            // Unlike LessThan above, this delegates to the LessOrEqual extension on double.
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region IEquatable<Meter>

        public bool Equals(Meter other) {
            // Exact equality of raw doubles; the epsilon overload is further down under Методы.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is Meter other && Equals(other);
        }

        public override int GetHashCode() {
            // The hash follows the exact Equals, so lengths equal only within an epsilon can land
            // in different buckets.
            return Value.GetHashCode();
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // Invariant culture, so 1.25 m prints as "1.25" with no unit.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Методы

        [Pure]
        public bool Equals(Meter other, Meter epsilon) {
            // The tolerant equality, delegating the rule to EqualsWithEpsilon on double.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Meter Abs(Meter meter) {
            // The result is never negative and passes through the guarded constructor.
            return new Meter(Math.Abs(meter.Value));
        }

        /// <summary>The larger of two lengths; when they are equal, right is returned.</summary>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Meter Max(Meter left, Meter right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>The smaller of two lengths; when they are equal, right is returned.</summary>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Meter Min(Meter left, Meter right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
