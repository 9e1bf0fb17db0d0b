/*
 * Wraps an electric potential in an immutable double and gives it Ohm's-law arithmetic: dividing
 * by Ohm gives Ampere, dividing by Ampere gives Ohm, and multiplying by Ampere gives Watt. Every
 * operator that yields a Volt goes back through the internal constructor, so the infinity/NaN
 * guard runs on each result, while Volt/Volt returns a bare double. Comparisons come in exact form
 * (operators and Equals) and in epsilon-taking methods that pass the raw values to the
 * Prisarix.Extensions double helpers.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    [PublicAPI]
    public readonly struct Volt : IEquatable<Volt>
    {
        public static readonly Volt MaxValue = new Volt(InternationalSystemOfUnitsConstants.Volt.MaxValue);
        public static readonly Volt MinValue = new Volt(InternationalSystemOfUnitsConstants.Volt.MinValue);
        public static readonly Volt Epsilon = new Volt(InternationalSystemOfUnitsConstants.Volt.Epsilon);
        public static readonly Volt Zero = new Volt(0);

        internal readonly double Value;

        /// <summary>
        /// Only the guard call runs here; values beyond MaxValue or MinValue are not checked
        /// against those bounds. default(Volt) skips this constructor, holds 0 and equals Zero.
        /// </summary>
        internal Volt(double value)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);
            Value = value;
        }

        public static Volt operator +(Volt left, Volt right) => new Volt(left.Value + right.Value);

        public static Volt operator -(Volt left, Volt right) => new Volt(left.Value - right.Value);

        public static Volt operator -(Volt volt) => new Volt(-volt.Value);

        public static Volt operator *(Volt volt, double scale) => new Volt(volt.Value * scale);

        public static Volt operator *(double scale, Volt volt) => new Volt(scale * volt.Value);

        /// <summary>
        /// A scale of 0 produces ±Infinity or NaN, and that result reaches the constructor guard.
        /// </summary>
        public static Volt operator /(Volt volt, double scale) => new Volt(volt.Value / scale);

        /// <summary>
        /// Returns a dimensionless ratio without the guard, so a Zero denominator hands Infinity or
        /// NaN to the caller; for example 6 V / 2 V = 3.
        /// </summary>
        public static double operator /(Volt left, Volt right) => left.Value / right.Value;

        /// <summary>
        /// For example, 12 V / 4 Ω = 3 A.
        /// </summary>
        public static Ampere operator /(Volt volt, Ohm ohm) => new Ampere(volt.Value / ohm.Value);

        public static Ohm operator /(Volt volt, Ampere ampere) => new Ohm(volt.Value / ampere.Value);

        /// <summary>
        /// For example, 12 V × 3 A = 36 W; the reversed operand order gives the same product.
        /// </summary>
        public static Watt operator *(Volt volt, Ampere ampere) => new Watt(volt.Value * ampere.Value);

        public static Watt operator *(Ampere ampere, Volt volt) => new Watt(volt.Value * ampere.Value);

        /// <summary>
        /// Only strict &lt; and &gt; are defined; there is no &lt;=, &gt;=, == or !=.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Volt left, in Volt right) => left.Value < right.Value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Volt left, in Volt right) => left.Value > right.Value;

        /// <summary>
        /// epsilon.Value is the tolerance passed on; for example, Volt.Epsilon supplies 1e-12.
        /// </summary>
        [Pure]
        public bool GreaterThan(Volt other, Volt epsilon)
            => Value.Greater(other.Value, epsilon.Value);

        [Pure]
        public bool GreaterThanOrEqual(Volt other, Volt epsilon)
            => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(Volt other, Volt epsilon)
            => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(Volt other, Volt epsilon)
            => Value.LessOrEqual(other.Value, epsilon.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Compares the doubles exactly, so 0.1 V + 0.2 V does not equal 0.3 V here; the epsilon
        /// overload below handles tolerant checks.
        /// </summary>
        public bool Equals(Volt other) => Value.Equals(other.Value);

        public override bool Equals(object? obj)
        {
            return obj is Volt volt && Equals(volt);
        }

        public override int GetHashCode() => Value.GetHashCode();

        [Pure]
        public bool Equals(Volt other, Volt epsilon)
            => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// Math.Abs also turns -0 into 0.
        /// </summary>
        [Pure]
        public static Volt Abs(Volt volt) => new(Math.Abs(volt.Value));

        /// <summary>
        /// When the two values are equal, the right operand is returned; Min behaves the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Volt Max(Volt left, Volt right)
            => left > right ? left : right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Volt Min(Volt left, Volt right)
            => left < right ? left : right;
    }
}
