/*
 * Models an electric current as an immutable wrapper around one double, so currents are not mixed
 * with bare numbers or other quantities by accident. Every operator that yields a current builds
 * its result through the internal constructor, so each sum, difference, negation or scaled value
 * passes the same IsInfinityOrNaN guard as a freshly made one. Comparisons come in two sets: exact
 * operators and Equals on the raw double, and GreaterThan, LessThan and Equals overloads that pass
 * a caller-chosen tolerance to the Prisarix.Extensions helpers, with Epsilon as the ready-made
 * tolerance.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Ампер
    /// </summary>
    [PublicAPI]
    public readonly struct Ampere : IEquatable<Ampere>
    {
        /// <summary>
        /// Максимально возможное значение силы тока
        /// </summary>
        public static readonly Ampere MaxValue = new(9.007199254740991E+15);

        /// <summary>
        /// Минимально возможное значение силы тока
        /// </summary>
        public static readonly Ampere MinValue = new(-9.007199254740991E+15);

        /// <summary>
        /// Наибольшая допустимая погрешность округления числа типа
        /// Ampere используемая по умолчанию
        /// </summary>
        public static readonly Ampere Epsilon = new(1E-06);

        /// <summary>
        /// Состояние отсутствия силы тока
        /// </summary>
        public static readonly Ampere Zero = new(0.0);

        /// <summary>
        /// Raw magnitude in amperes, readable only inside this assembly. A default(Ampere) never
        /// runs the constructor and holds 0.0, which equals Zero.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Because it is internal, outside code gets new currents only from the static values and
        /// the operators, for example Epsilon * 2 gives 2E-06 A. The shown code checks only the
        /// guard here and does not compare against MaxValue or MinValue.
        /// </summary>
        internal Ampere(double value)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);

            Value = value;
        }

        public static Ampere operator +(Ampere left, Ampere right) => new(left.Value + right.Value);

        public static Ampere operator -(Ampere left, Ampere right) => new(left.Value - right.Value);

        public static Ampere operator -(Ampere ampere) => new(-ampere.Value);

        public static Ampere operator *(Ampere ampere, double scale) => new(ampere.Value * scale);

        public static Ampere operator *(double scale, Ampere ampere) => new(scale * ampere.Value);

        public static Ampere operator /(Ampere ampere, double scale) => new(ampere.Value / scale);

        /// <summary>
        /// Ratio of two currents as a plain double, e.g. 6 A / 2 A = 3.0. This result is returned
        /// directly and never goes through the constructor guard.
        /// </summary>
        public static double operator /(Ampere left, Ampere right) => left.Value / right.Value;

        /// <summary>
        /// The in parameters pass the readonly struct by reference without copying it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Ampere left, in Ampere right) => left.Value < right.Value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Ampere left, in Ampere right) => left.Value > right.Value;

        [Pure]
        public bool GreaterThan(Ampere other, Ampere epsilon) => Value.Greater(other.Value, epsilon.Value);

        [Pure]
        public bool GreaterThanOrEqual(Ampere other, Ampere epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(Ampere other, Ampere epsilon) => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(Ampere other, Ampere epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        #region IEquatable<Ampere>

        /// <summary>
        /// Exact double comparison: 0.1 A + 0.2 A yields 0.30000000000000004 and is not equal to
        /// 0.3 A here, which is the case the epsilon overload below exists for.
        /// </summary>
        public bool Equals(Ampere other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Ampere a && Equals(a);

        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Допустимый интервал, в котором будет выполняться сравнение
        /// </summary>
        /// <param name="other">Второй объект</param>
        /// <param name="epsilon">Погрешность округлений</param>
        [Pure]
        public bool Equals(Ampere other, Ampere epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        #endregion IEquatable<Ampere>

        /// <summary>
        /// Abs(-3 A) builds 3 A through the guarded constructor. Max and Min below compare raw
        /// values and return right on ties, so Max(x, x) hands back the second argument.
        /// </summary>
        [Pure]
        public static Ampere Abs(Ampere ampere) => new(Math.Abs(ampere.Value));

        /// <summary>
        /// Наибольшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Ampere Max(Ampere left, Ampere right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// Наименьшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Ampere Min(Ampere left, Ampere right) => left.Value < right.Value ? left : right;
    }
}
