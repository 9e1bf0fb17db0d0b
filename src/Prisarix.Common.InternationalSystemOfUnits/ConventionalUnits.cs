/*
 * Holds an amount in conventional units as an immutable decimal rather than a double, so sums like
 * 0.1 + 0.2 come out as exactly 0.3. Arithmetic with decimal or double scale factors returns a new
 * instance, and double factors are converted to decimal first. Unlike the double-based units,
 * there is no finite-value guard and no epsilon comparison. Equality and the four ordering
 * operators compare the decimals exactly.
 */
using JetBrains.Annotations;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// условные единицы
    /// </summary>
    [PublicAPI]
    public readonly struct ConventionalUnits : IEquatable<ConventionalUnits>
    {
        /// <summary>
        /// Максимально возможное значение условных единиц
        /// </summary>
        public static readonly ConventionalUnits MaxValue = new(InternationalSystemOfUnitsConstants.ConventionalUnit.MaxValue);

        /// <summary>
        /// Минимально возможное значение условных единиц
        /// </summary>
        public static readonly ConventionalUnits MinValue = new(InternationalSystemOfUnitsConstants.ConventionalUnit.MinValue);

        /// <summary>
        /// Состояние отсутствия условных единиц
        /// </summary>
        public static readonly ConventionalUnits Zero = new(decimal.Zero);

        /// <summary>
        /// Exact base-10 amount. default(ConventionalUnits) holds 0, which equals Zero.
        /// </summary>
        internal readonly decimal Value;

        /// <summary>
        /// No checks are made here: decimal has no NaN or infinity, and decimal arithmetic throws
        /// OverflowException itself when a result leaves its range.
        /// </summary>
        internal ConventionalUnits(decimal value)
        {
            Value = value;
        }

        public static ConventionalUnits operator +(ConventionalUnits left, ConventionalUnits right) => new(left.Value + right.Value);

        public static ConventionalUnits operator -(ConventionalUnits left, ConventionalUnits right) => new(left.Value - right.Value);

        public static ConventionalUnits operator -(ConventionalUnits conventionalUnits) => new(-conventionalUnits.Value);

        public static ConventionalUnits operator *(ConventionalUnits conventionalUnits, decimal scale) => new(conventionalUnits.Value * scale);

        public static ConventionalUnits operator *(decimal scale, ConventionalUnits conventionalUnits) => new(scale * conventionalUnits.Value);

        public static ConventionalUnits operator /(ConventionalUnits conventionalUnits, decimal scale) => new(conventionalUnits.Value / scale);

        /// <summary>
        /// The explicit double-to-decimal cast throws OverflowException for NaN, infinity or
        /// magnitudes beyond decimal, before any multiplication happens.
        /// </summary>
        public static ConventionalUnits operator *(ConventionalUnits conventionalUnits, double scale) => new(conventionalUnits.Value * (decimal)scale);

        public static ConventionalUnits operator *(double scale, ConventionalUnits conventionalUnits) => new((decimal)scale * conventionalUnits.Value);

        public static ConventionalUnits operator /(ConventionalUnits conventionalUnits, double scale) => new(conventionalUnits.Value / (decimal)scale);

        /// <summary>
        /// Ratio of two amounts as a bare decimal, e.g. 7.5 / 2.5 = 3.
        /// </summary>
        public static decimal operator /(ConventionalUnits left, ConventionalUnits right)
        {
            // Decimal equality is numeric, so a zero with any scale, such as 0.00, also matches
            // Zero and throws DivideByZeroException here.
            if (right.Equals(Zero))
                throw new DivideByZeroException(nameof(right));

            return left.Value / right.Value;
        }

        public static bool operator >(ConventionalUnits left, ConventionalUnits right) => left.Value > right.Value;

        public static bool operator <(ConventionalUnits left, ConventionalUnits right) => left.Value < right.Value;

        public static bool operator >=(ConventionalUnits left, ConventionalUnits right) => left.Value >= right.Value;

        public static bool operator <=(ConventionalUnits left, ConventionalUnits right) => left.Value <= right.Value;

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        #region IEquatable<ConventionalUnits>

        /// <summary>
        /// Numeric equality ignores scale: 1.0 and 1.00 are equal even though ToString prints them
        /// differently.
        /// </summary>
        public bool Equals(ConventionalUnits other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is ConventionalUnits a && Equals(a);

        #endregion IEquatable<ConventionalUnits>

        #region Object

        public override int GetHashCode() => Value.GetHashCode();

        #endregion Object

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static ConventionalUnits Abs(ConventionalUnits conventionalUnits) => new(Math.Abs(conventionalUnits.Value));

        /// <summary>
        /// On equal values right wins: Max(2.0, 2.00) returns the second argument, whose ToString
        /// is "2.00".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static ConventionalUnits Max(ConventionalUnits left, ConventionalUnits right) => left.Value > right.Value ? left : right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static ConventionalUnits Min(ConventionalUnits left, ConventionalUnits right) => left.Value < right.Value ? left : right;
    }
}
