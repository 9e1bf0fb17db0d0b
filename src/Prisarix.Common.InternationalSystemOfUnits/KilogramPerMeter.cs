/*
 * KilogramPerMeter wraps one double as a linear density, mass per metre of length. It offers the
 * same arithmetic, comparison and equality set as the other unit structs, each result passing the
 * constructor's infinity/NaN guard. Multiplying by a Meter gives back a Kilogram, which reverses
 * Kilogram / Meter. Its Zero and Epsilon are what Kilogram / KilogramPerMeter uses to refuse
 * near-zero divisors. MaxValue and MinValue are written as literals here, while Epsilon is read
 * from InternationalSystemOfUnitsConstants.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct KilogramPerMeter : IEquatable<KilogramPerMeter> {
        /// <summary>
        /// The linear density in kilograms per metre. Meter and Kilogram read it directly in their
        /// cross-type operators.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// All operators here, and Kilogram / Meter, create values through this guard.
        /// </summary>
        internal KilogramPerMeter(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// MaxValue and MinValue are literals of equal magnitude and opposite sign. They are
        /// reference bounds only, since no operator checks against them.
        /// </summary>
        public static readonly KilogramPerMeter MaxValue = new KilogramPerMeter(9.007199254740991e+15);
        public static readonly KilogramPerMeter MinValue = new KilogramPerMeter(-9.007199254740991e+15);
        /// <summary>
        /// Kilogram / KilogramPerMeter passes this tolerance together with Zero, so changing the
        /// constant changes which divisors that operator rejects.
        /// </summary>
        public static readonly KilogramPerMeter Epsilon  = new KilogramPerMeter(InternationalSystemOfUnitsConstants.KilogramPerMeter.Epsilon);
        /// <summary>
        /// Kilogram's division operator compares against this value with Epsilon to detect a zero
        /// divisor.
        /// </summary>
        public static readonly KilogramPerMeter Zero     = new KilogramPerMeter(0);

        #region Арифметические операции

        public static KilogramPerMeter operator +(KilogramPerMeter left, KilogramPerMeter right) {
            return new KilogramPerMeter(left.Value + right.Value);
        }

        public static KilogramPerMeter operator -(KilogramPerMeter left, KilogramPerMeter right) {
            // For example, 3 - 5 kg/m gives -2 kg/m; no sign check is made.
            return new KilogramPerMeter(left.Value - right.Value);
        }

        public static KilogramPerMeter operator -(KilogramPerMeter kilogramPerMeter) {
            return new KilogramPerMeter(-kilogramPerMeter.Value);
        }

        public static KilogramPerMeter operator *(KilogramPerMeter kilogramPerMeter, double scale) {
            return new KilogramPerMeter(kilogramPerMeter.Value * scale);
        }

        public static KilogramPerMeter operator *(double scale, KilogramPerMeter kilogramPerMeter) {
            return new KilogramPerMeter(scale * kilogramPerMeter.Value);
        }

        public static KilogramPerMeter operator /(KilogramPerMeter kilogramPerMeter, double scale) {
            // A zero scale yields ±Infinity or NaN, which is then caught by the constructor guard.
            return new KilogramPerMeter(kilogramPerMeter.Value / scale);
        }

        public static double operator /(KilogramPerMeter left, KilogramPerMeter right) {
            // A unitless ratio returned as a raw double, with no guard on a zero divisor.
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы

        /// <summary>
        /// Density times length gives mass, for example 2.5 kg/m * 4 m = 10 kg. Meter declares the
        /// reverse operand order, so both orders compile.
        /// </summary>
        public static Kilogram operator *(KilogramPerMeter kilogramPerMeter, Meter meter) {
            return new Kilogram(kilogramPerMeter.Value * meter.Value);
        }

        #endregion

        #region Операторы сравнения

        /// <summary>
        /// A strict comparison of raw values with no tolerance; there are no &lt;= or &gt;=
        /// operators for this type.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in KilogramPerMeter left, in KilogramPerMeter right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in KilogramPerMeter left, in KilogramPerMeter right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// The Greater extension on double decides how epsilon.Value is applied.
        /// </summary>
        [Pure]
        public bool GreaterThan(KilogramPerMeter other, KilogramPerMeter epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(KilogramPerMeter other, KilogramPerMeter epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThan(KilogramPerMeter other, KilogramPerMeter epsilon) {
            return Value.Less(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThanOrEqual(KilogramPerMeter other, KilogramPerMeter epsilon) {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // Invariant formatting: 2.5 prints as "2.5" even under a culture that uses a decimal
            // comma.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region IEquatable<KilogramPerMeter>

        public bool Equals(KilogramPerMeter other) {
            // Exact equality, unlike the epsilon-based zero check that Kilogram's division applies
            // to this type.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is KilogramPerMeter other && Equals(other);
        }

        public override int GetHashCode() {
            // The hash is derived from the exact value only.
            return Value.GetHashCode();
        }

        [Pure]
        public bool Equals(KilogramPerMeter other, KilogramPerMeter epsilon) {
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        #endregion

        #region Методы

        [Pure]
        public static KilogramPerMeter Abs(KilogramPerMeter kilogramPerMeter) {
            // The result is non-negative and passes through the guarded constructor.
            return new KilogramPerMeter(Math.Abs(kilogramPerMeter.Value));
        }

        #endregion

        #region МАКСИМУМ и МИНИМУМ

        /// <summary>Выбирает наибольшее значение из двух указанных <see cref="KilogramPerMeter"/>.</summary>
        /// <param name="left">Значение <see cref="KilogramPerMeter"/>.</param>
        /// <param name="right">Значение <see cref="KilogramPerMeter"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static KilogramPerMeter Max(KilogramPerMeter left, KilogramPerMeter right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>Выбирает наименьшее значение из двух указанных <see cref="KilogramPerMeter"/>.</summary>
        /// <param name="left">Значение <see cref="KilogramPerMeter"/>.</param>
        /// <param name="right">Значение <see cref="KilogramPerMeter"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static KilogramPerMeter Min(KilogramPerMeter left, KilogramPerMeter right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
