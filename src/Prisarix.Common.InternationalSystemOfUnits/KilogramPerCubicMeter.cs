/*
 * KilogramPerCubicMeter wraps one double as a volumetric density. It supports addition,
 * subtraction, scaling by a double, exact and epsilon-based comparison, Abs, Max and Min. Each
 * derived value is created through the internal constructor, so it passes the infinity/NaN guard,
 * except default(KilogramPerCubicMeter), which holds 0 without running it. This struct declares no
 * operators with other unit types, so a density only meets densities and plain doubles here.
 * Bounds and tolerance all come from InternationalSystemOfUnitsConstants.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct KilogramPerCubicMeter : IEquatable<KilogramPerCubicMeter> {
        /// <summary>
        /// The density in kilograms per cubic metre. It is internal, so only code inside the
        /// assembly reads the raw number.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Every operator below ends here, so an overflow to Infinity or a NaN result is caught at
        /// this one guard.
        /// </summary>
        internal KilogramPerCubicMeter(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// Unlike Kilogram's Epsilon, all three bounds here, including Epsilon, are read from
        /// InternationalSystemOfUnitsConstants.
        /// </summary>
        public static readonly KilogramPerCubicMeter MaxValue = new KilogramPerCubicMeter(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.MaxValue);
        public static readonly KilogramPerCubicMeter MinValue = new KilogramPerCubicMeter(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.MinValue);
        public static readonly KilogramPerCubicMeter Epsilon  = new KilogramPerCubicMeter(InternationalSystemOfUnitsConstants.KilogramPerCubicMeter.Epsilon);
        /// <summary>
        /// Equal to default(KilogramPerCubicMeter), since both hold 0.
        /// </summary>
        public static readonly KilogramPerCubicMeter Zero     = new KilogramPerCubicMeter(0);

        #region Арифметические операции

        public static KilogramPerCubicMeter operator +(KilogramPerCubicMeter left, KilogramPerCubicMeter right) {
            return new KilogramPerCubicMeter(left.Value + right.Value);
        }

        public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter left, KilogramPerCubicMeter right) {
            // There is no clamping: 1000 - 1200 gives -200, and negative densities are stored as
            // they are.
            return new KilogramPerCubicMeter(left.Value - right.Value);
        }

        public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter kilogramPerCubicMeter) {
            return new KilogramPerCubicMeter(-kilogramPerCubicMeter.Value);
        }

        public static KilogramPerCubicMeter operator *(KilogramPerCubicMeter kilogramPerCubicMeter, double scale) {
            // Scaling works in both operand orders; 2 * 500 and 500 * 2 both give 1000.
            return new KilogramPerCubicMeter(kilogramPerCubicMeter.Value * scale);
        }

        public static KilogramPerCubicMeter operator *(double scale, KilogramPerCubicMeter kilogramPerCubicMeter) {
            return new KilogramPerCubicMeter(scale * kilogramPerCubicMeter.Value);
        }

        public static KilogramPerCubicMeter operator /(KilogramPerCubicMeter kilogramPerCubicMeter, double scale) {
            // Division by a zero scale produces ±Infinity or NaN, which the constructor guard
            // receives; no DivideByZeroException is thrown here.
            return new KilogramPerCubicMeter(kilogramPerCubicMeter.Value / scale);
        }

        public static double operator /(KilogramPerCubicMeter left, KilogramPerCubicMeter right) {
            // Two densities divide to a unitless ratio returned as a raw double, for example 1000
            // / 250 = 4. Since the result is not guarded, a zero divisor returns Infinity or NaN
            // to the caller.
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы сравнения

        /// <summary>
        /// Exact raw comparison. The parameters are passed by in, which avoids copying the struct
        /// but has the same meaning as by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in KilogramPerCubicMeter left, in KilogramPerCubicMeter right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// The margin is epsilon.Value, and the rule for how it widens or narrows the comparison is
        /// that of the Greater extension.
        /// </summary>
        [Pure]
        public bool GreaterThan(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        /// <summary>
        /// Same delegation as GreaterThan, through the Less extension.
        /// </summary>
        [Pure]
        public bool LessThan(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon) {
            return Value.Less(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThanOrEqual(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon) {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // The number is printed in invariant format with no unit, so the text does not show
            // that it is a density.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region IEquatable<KilogramPerCubicMeter>

        public bool Equals(KilogramPerCubicMeter other) {
            // Values are compared exactly as doubles; results that differ only by rounding compare
            // unequal.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is KilogramPerCubicMeter other && Equals(other);
        }

        public override int GetHashCode() {
            // Matches the exact Equals above, not the epsilon overload, so density keys in a hash
            // set group only identical doubles.
            return Value.GetHashCode();
        }

        [Pure]
        public bool Equals(KilogramPerCubicMeter other, KilogramPerCubicMeter epsilon) {
            // The tolerant counterpart to Equals; EqualsWithEpsilon on double decides how far
            // apart two values may be.
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        #endregion

        #region Методы

        [Pure]
        public static KilogramPerCubicMeter Abs(KilogramPerCubicMeter kilogramPerMeter) {
            // Negates negative densities and leaves others as they are, then rebuilds the value
            // through the guarded constructor.
            return new KilogramPerCubicMeter(Math.Abs(kilogramPerMeter.Value));
        }

        #endregion

        #region МАКСИМУМ и МИНИМУМ

        /// <summary>Выбирает наибольшее значение из двух указанных <see cref="KilogramPerCubicMeter"/>.</summary>
        /// <param name="left">Значение <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="right">Значение <see cref="KilogramPerCubicMeter"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static KilogramPerCubicMeter Max(KilogramPerCubicMeter left, KilogramPerCubicMeter right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>Выбирает наименьшее значение из двух указанных <see cref="KilogramPerCubicMeter"/>.</summary>
        /// <param name="left">Значение <see cref="KilogramPerCubicMeter"/>.</param>
        /// <param name="right">Значение <see cref="KilogramPerCubicMeter"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static KilogramPerCubicMeter Min(KilogramPerCubicMeter left, KilogramPerCubicMeter right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
