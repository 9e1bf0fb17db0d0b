/*
 * Wraps power in an immutable double with same-unit arithmetic, scaling and comparisons; Watt
 * values come from Volt × Ampere, and this struct defines no conversion back to other units. Each
 * Watt result passes through the constructor, so its infinity/NaN guard runs on every sum,
 * difference, scale and negation, while Watt/Watt gives an unchecked double ratio. Tolerant
 * comparisons pass both raw values and the epsilon's raw value to the Prisarix.Extensions double
 * helpers.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    [PublicAPI]
    public readonly struct Watt : IEquatable<Watt>
    {
        public static readonly Watt MaxValue = new Watt(InternationalSystemOfUnitsConstants.Watt.MaxValue);
        public static readonly Watt MinValue = new Watt(InternationalSystemOfUnitsConstants.Watt.MinValue);
        public static readonly Watt Epsilon = new Watt(InternationalSystemOfUnitsConstants.Watt.Epsilon);
        public static readonly Watt Zero = new Watt(0);

        internal readonly double Value;

        /// <summary>
        /// There is no range check against MaxValue (about 6.6e63) or MinValue; default(Watt) skips
        /// this constructor and equals Zero.
        /// </summary>
        internal Watt(double value)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);
            Value = value;
        }

        public static Watt operator +(Watt left, Watt right) => new Watt(left.Value + right.Value);

        public static Watt operator -(Watt left, Watt right) => new Watt(left.Value - right.Value);

        public static Watt operator -(Watt watt) => new Watt(-watt.Value);

        public static Watt operator *(Watt watt, double scale) => new Watt(watt.Value * scale);

        public static Watt operator *(double scale, Watt watt) => new Watt(scale * watt.Value);

        /// <summary>
        /// Dividing by 0 yields ±Infinity or NaN, which the constructor guard then sees.
        /// </summary>
        public static Watt operator /(Watt watt, double scale) => new Watt(watt.Value / scale);

        /// <summary>
        /// This ratio is not guarded: 10 W / 4 W = 2.5, but 10 W / 0 W is +Infinity.
        /// </summary>
        public static double operator /(Watt left, Watt right) => left.Value / right.Value;

        /// <summary>
        /// Only strict &lt; and &gt; are defined, and Max and Min are built on them.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Watt left, in Watt right) => left.Value < right.Value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Watt left, in Watt right) => left.Value > right.Value;

        /// <summary>
        /// The tolerance is epsilon.Value; Watt.Epsilon is 1e-18.
        /// </summary>
        [Pure]
        public bool GreaterThan(Watt other, Watt epsilon)
            => Value.Greater(other.Value, epsilon.Value);

        [Pure]
        public bool GreaterThanOrEqual(Watt other, Watt epsilon)
            => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(Watt other, Watt epsilon)
            => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(Watt other, Watt epsilon)
            => Value.LessOrEqual(other.Value, epsilon.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Exact equality on the raw double, consistent with GetHashCode, which hashes the same
        /// value.
        /// </summary>
        public bool Equals(Watt other) => Value.Equals(other.Value);

        public override bool Equals(object? obj)
        {
            return obj is Watt watt && Equals(watt);
        }

        public override int GetHashCode() => Value.GetHashCode();

        [Pure]
        public bool Equals(Watt other, Watt epsilon)
            => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        [Pure]
        public static Watt Abs(Watt watt) => new(Math.Abs(watt.Value));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Watt Max(Watt left, Watt right)
            => left > right ? left : right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Watt Min(Watt left, Watt right)
            => left < right ? left : right;
    }
}
