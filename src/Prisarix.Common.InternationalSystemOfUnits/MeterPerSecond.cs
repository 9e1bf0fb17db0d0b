/*
 * MeterPerSecond wraps one double as a velocity. Velocity times Second gives a Meter, which
 * reverses Meter / Second, and velocity times Meter gives a SquareMeterPerSecond. Both are
 * declared in either operand order, and the two orders give equal results. The usual same-type
 * arithmetic, exact and epsilon-based comparisons, Abs, Max and Min are also present, and every
 * derived value goes through the internal constructor's infinity/NaN guard. Bounds and tolerance
 * all come from InternationalSystemOfUnitsConstants, and default(MeterPerSecond) holds 0 without
 * running the guard.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct MeterPerSecond : IEquatable<MeterPerSecond> {
        /// <summary>
        /// The speed in metres per second. Meter reads it directly in Meter / MeterPerSecond.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Both same-type results and Meter / Second results pass this guard.
        /// </summary>
        internal MeterPerSecond(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// All three bounds, including Epsilon, are read from InternationalSystemOfUnitsConstants
        /// rather than written as literals.
        /// </summary>
        public static readonly MeterPerSecond MaxValue = new MeterPerSecond(InternationalSystemOfUnitsConstants.MeterPerSecond.MaxValue);
        public static readonly MeterPerSecond MinValue = new MeterPerSecond(InternationalSystemOfUnitsConstants.MeterPerSecond.MinValue);
        public static readonly MeterPerSecond Epsilon  = new MeterPerSecond(InternationalSystemOfUnitsConstants.MeterPerSecond.Epsilon);
        public static readonly MeterPerSecond Zero     = new MeterPerSecond(0);

        #region Арифметические операции

        public static MeterPerSecond operator +(MeterPerSecond left, MeterPerSecond right) {
            return new MeterPerSecond(left.Value + right.Value);
        }

        public static MeterPerSecond operator -(MeterPerSecond left, MeterPerSecond right) {
            // Subtraction can give a negative velocity, for example 3 - 5 gives -2 m/s; no sign
            // check is made.
            return new MeterPerSecond(left.Value - right.Value);
        }

        public static MeterPerSecond operator -(MeterPerSecond meterPerSecond) {
            return new MeterPerSecond(-meterPerSecond.Value);
        }

        public static MeterPerSecond operator *(MeterPerSecond meterPerSecond, double scale) {
            return new MeterPerSecond(meterPerSecond.Value * scale);
        }

        public static MeterPerSecond operator *(double scale, MeterPerSecond meterPerSecond) {
            return new MeterPerSecond(scale * meterPerSecond.Value);
        }

        /// <summary>
        /// For example, 2 m/s * 3 m gives 6 m²/s. The mirrored overload below makes Meter *
        /// MeterPerSecond compile as well.
        /// </summary>
        public static SquareMeterPerSecond operator *(MeterPerSecond meterPerSecond, Meter meter) {
            return new SquareMeterPerSecond(meterPerSecond.Value * meter.Value);
        }

        /// <summary>
        /// The operands appear in the opposite order from the overload above; since double
        /// multiplication is commutative, the result is the same.
        /// </summary>
        public static SquareMeterPerSecond operator *(Meter meter, MeterPerSecond meterPerSecond) {
            return new SquareMeterPerSecond(meter.Value * meterPerSecond.Value);
        }

        public static MeterPerSecond operator /(MeterPerSecond meterPerSecond, double scale) {
            // A zero scale gives ±Infinity or NaN, which the constructor guard then receives.
            return new MeterPerSecond(meterPerSecond.Value / scale);
        }

        public static double operator /(MeterPerSecond left, MeterPerSecond right) {
            // A unitless ratio returned as a raw double, for example 10 / 4 = 2.5; a zero divisor
            // returns Infinity or NaN with no guard.
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы

        /// <summary>
        /// Speed times time gives distance, for example 3 m/s * 4 s = 12 m. This is the inverse of
        /// Meter / Second, which gives MeterPerSecond.
        /// </summary>
        public static Meter operator *(MeterPerSecond meterPerSecond, Second second) {
            return new Meter(meterPerSecond.Value * second.Value);
        }

        public static Meter operator *(Second second, MeterPerSecond meterPerSecond) {
            // Operands are written in velocity-first order even though the Second comes first, so
            // both overloads compute the same product.
            return new Meter(meterPerSecond.Value * second.Value);
        }

        #endregion

        #region Операторы сравнения

        /// <summary>
        /// A strict comparison on raw values with no tolerance. Meter has &lt;= and &gt;=, but this
        /// type does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in MeterPerSecond left, in MeterPerSecond right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in MeterPerSecond left, in MeterPerSecond right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// The margin is epsilon.Value, applied by the Greater extension on double.
        /// </summary>
        [Pure]
        public bool GreaterThan(MeterPerSecond other, MeterPerSecond epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(MeterPerSecond other, MeterPerSecond epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThan(MeterPerSecond other, MeterPerSecond epsilon) {
            return Value.Less(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThanOrEqual(MeterPerSecond other, MeterPerSecond epsilon) {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region IEquatable<MeterPerSecond>

        public bool Equals(MeterPerSecond other) {
            // Exact equality; velocities computed along different paths may differ in the last
            // bits and compare unequal.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is MeterPerSecond other && Equals(other);
        }

        public override int GetHashCode() {
            // The hash agrees with the exact Equals, not the epsilon overload.
            return Value.GetHashCode();
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // Invariant culture with no unit, so 2.5 m/s prints as "2.5".
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Методы

        [Pure]
        public bool Equals(MeterPerSecond other, MeterPerSecond epsilon) {
            // The tolerant equality, delegated to EqualsWithEpsilon.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        [Pure]
        public static MeterPerSecond Abs(MeterPerSecond meterPerSecond) {
            // Gives the speed without direction, for example -3 m/s becomes 3 m/s, rebuilt through
            // the guard.
            return new MeterPerSecond(Math.Abs(meterPerSecond.Value));
        }

        #endregion

        #region МАКСИМУМ и МИНИМУМ

        /// <summary>Выбирает наибольшее значение из двух указанных <see cref="MeterPerSecond"/>.</summary>
        /// <param name="left">Значение <see cref="MeterPerSecond"/>.</param>
        /// <param name="right">Значение <see cref="MeterPerSecond"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static MeterPerSecond Max(MeterPerSecond left, MeterPerSecond right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>Выбирает наименьшее значение из двух указанных <see cref="MeterPerSecond"/>.</summary>
        /// <param name="left">Значение <see cref="MeterPerSecond"/>.</param>
        /// <param name="right">Значение <see cref="MeterPerSecond"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static MeterPerSecond Min(MeterPerSecond left, MeterPerSecond right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
