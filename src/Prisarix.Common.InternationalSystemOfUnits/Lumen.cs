/*
 * Lumen wraps one double as a luminous flux. It supports addition, subtraction, scaling by a
 * double, dividing two fluxes into a ratio, and exact or epsilon-based comparison and equality.
 * Each result is created through the internal constructor, so it passes the infinity/NaN guard,
 * while default(Lumen) holds 0 without running it. No operators with other unit types are
 * declared, so a flux only combines with fluxes and plain doubles. Its bounds and tolerance are
 * literals rather than values from InternationalSystemOfUnitsConstants.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits {
    [PublicAPI]
    public readonly struct Lumen : IEquatable<Lumen> {
        /// <summary>
        /// The flux as a raw double; it is internal, so callers outside the assembly work only
        /// through the operators and methods.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Every arithmetic result, including the static fields below, is checked here before it is
        /// stored.
        /// </summary>
        internal Lumen(double value) {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

            Value = value;
        }

        /// <summary>
        /// MaxValue and MinValue are literals of equal magnitude and opposite sign. Operators do
        /// not clamp results to them.
        /// </summary>
        public static readonly Lumen MaxValue = new Lumen(9.007199254740991e+15);
        public static readonly Lumen MinValue = new Lumen(-9.007199254740991e+15);
        /// <summary>
        /// A literal tolerance for the epsilon overloads, as in a.Equals(b, Lumen.Epsilon).
        /// </summary>
        public static readonly Lumen Epsilon  = new Lumen(1e-6);
        public static readonly Lumen Zero     = new Lumen(0);

        #region Арифметические операции

        public static Lumen operator +(Lumen left, Lumen right) {
            return new Lumen(left.Value + right.Value);
        }

        public static Lumen operator -(Lumen left, Lumen right) {
            // Subtraction can go below zero: 100 - 150 gives -50.
            return new Lumen(left.Value - right.Value);
        }

        public static Lumen operator -(Lumen lumen) {
            return new Lumen(-lumen.Value);
        }

        public static Lumen operator *(Lumen lumen, double scale) {
            return new Lumen(lumen.Value * scale);
        }

        public static Lumen operator *(double scale, Lumen lumen) {
            return new Lumen(scale * lumen.Value);
        }

        public static Lumen operator /(Lumen lumen, double scale) {
            // A zero scale gives ±Infinity or NaN, which the constructor guard then receives.
            return new Lumen(lumen.Value / scale);
        }

        public static double operator /(Lumen left, Lumen right) {
            // For example, 800 / 200 = 4, returned as a plain double with no guard, so a Zero
            // divisor returns Infinity or NaN.
            return left.Value / right.Value;
        }

        #endregion

        #region Операторы сравнения

        /// <summary>
        /// A strict raw comparison; only &lt; and &gt; are declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Lumen left, in Lumen right) {
            return left.Value < right.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Lumen left, in Lumen right) {
            return left.Value > right.Value;
        }

        /// <summary>
        /// The tolerant variant, with the comparison rule supplied by the Greater extension.
        /// </summary>
        [Pure]
        public bool GreaterThan(Lumen other, Lumen epsilon) {
            return Value.Greater(other.Value, epsilon.Value);
        }

        [Pure]
        public bool GreaterThanOrEqual(Lumen other, Lumen epsilon) {
            return Value.GreaterOrEqual(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThan(Lumen other, Lumen epsilon) {
            return Value.Less(other.Value, epsilon.Value);
        }

        [Pure]
        public bool LessThanOrEqual(Lumen other, Lumen epsilon) {
            return Value.LessOrEqual(other.Value, epsilon.Value);
        }

        #endregion

        #region Приведения

        public override string ToString() {
            // Invariant-culture text with no unit.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region IEquatable<Lumen>

        public bool Equals(Lumen other) {
            // Exact double equality; use Equals(other, epsilon) when rounding may differ.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj) {
            return obj is Lumen other && Equals(other);
        }

        public override int GetHashCode() {
            // Consistent with the exact Equals only.
            return Value.GetHashCode();
        }

        [Pure]
        public bool Equals(Lumen other, Lumen epsilon) {
            return Value.EqualsWithEpsilon(other.Value, epsilon.Value);
        }

        #endregion

        #region Методы

        [Pure]
        public static Lumen Abs(Lumen lumen) {
            // The value is made non-negative and then rebuilt through the guard.
            return new Lumen(Math.Abs(lumen.Value));
        }

        #endregion

        #region МАКСИМУМ и МИНИМУМ

        /// <summary>Выбирает наибольшее значение из двух указанных <see cref="Lumen"/>.</summary>
        /// <param name="left">Значение <see cref="Lumen"/>.</param>
        /// <param name="right">Значение <see cref="Lumen"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Lumen Max(Lumen left, Lumen right) {
            return left.Value > right.Value ? left : right;
        }

        /// <summary>Выбирает наименьшее значение из двух указанных <see cref="Lumen"/>.</summary>
        /// <param name="left">Значение <see cref="Lumen"/>.</param>
        /// <param name="right">Значение <see cref="Lumen"/>.</param>
        /// <returns><paramref name="left"/> или <paramref name="right"/>, в зависимости от того, какие из них больше или равны.</returns>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Lumen Min(Lumen left, Lumen right) {
            return left.Value < right.Value ? left : right;
        }

        #endregion
    }
}
