using JetBrains.Annotations;
using Prisarix.Extensions;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    /// <summary>
    /// Единица измерения абсолютной температуры (Кельвин)
    /// </summary>
    [PublicAPI]
    public readonly struct Kelvin : IEquatable<Kelvin>
    {
        /// <summary>
        /// Наибольшее значение температуры в кельвинах
        /// </summary>
        public static readonly Kelvin MaxValue = new(9.007199254740991E+15);

        /// <summary>
        /// Наименьшее значение температуры в кельвинах
        /// </summary>
        public static readonly Kelvin MinValue = new(-9.007199254740991E+15);

        /// <summary>
        /// Наибольшая допустимая погрешность округления числа типа Kelvin
        /// используемая по умолчанию
        /// </summary>
        public static readonly Kelvin Epsilon = new(1E-06);

        /// <summary>
        /// Состояние полного отсутствия температуры в кельвинах
        /// </summary>
        public static readonly Kelvin Zero = new(0.0);

        /// <summary>
        /// Always finite: the constructor guard runs for the static fields and every operator
        /// result. default(Kelvin) holds 0.0 and equals Zero.
        /// </summary>
        internal readonly double Value;

        /// <summary>
        /// Инициализация объекта по указанному значению
        /// </summary>
        /// <param name="value">Значение температуры</param>
        internal Kelvin(double value)
        {
            // Negative temperatures are accepted, and MinValue itself is negative. Only Infinity
            // and NaN are rejected, e.g. a non-zero value divided by a zero scale.
            Guard.ThrowIf.Argument.IsInfinityOrNaN(value);

            Value = value;
        }

        /// <summary>
        /// Plain addition of the stored values: 273.15 K + 10 K = 283.15 K. Overflow to Infinity is
        /// rejected by the guard.
        /// </summary>
        public static Kelvin operator +(Kelvin left, Kelvin right) => new(left.Value + right.Value);

        public static Kelvin operator -(Kelvin left, Kelvin right) => new(left.Value - right.Value);

        public static Kelvin operator -(Kelvin kelvin) => new(-kelvin.Value);

        public static Kelvin operator *(Kelvin kelvin, double scale) => new(kelvin.Value * scale);

        public static Kelvin operator *(double scale, Kelvin kelvin) => new(scale * kelvin.Value);

        public static Kelvin operator /(Kelvin kelvin, double scale) => new(kelvin.Value / scale);

        /// <summary>
        /// The ratio is an unguarded double. 300 K / 150 K = 2.0, while a Zero divisor gives
        /// Infinity, or NaN when both are Zero.
        /// </summary>
        public static double operator /(Kelvin left, Kelvin right) => left.Value / right.Value;

        /// <summary>
        /// The tolerance is passed as a raw double. Epsilon is only applied when the caller passes
        /// it.
        /// </summary>
        [Pure]
        public bool GreaterThan(Kelvin other, Kelvin epsilon) => Value.Greater(other.Value, epsilon.Value);

        /// <summary>
        /// Сравнение на "меньше"
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator <(in Kelvin left, in Kelvin right) => left.Value < right.Value;

        /// <summary>
        /// Сравнение на "больше"
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator >(in Kelvin left, in Kelvin right) => left.Value > right.Value;

        [Pure]
        public bool GreaterThanOrEqual(Kelvin other, Kelvin epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

        [Pure]
        public bool LessThan(Kelvin other, Kelvin epsilon) => Value.Less(other.Value, epsilon.Value);

        [Pure]
        public bool LessThanOrEqual(Kelvin other, Kelvin epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

        /// <summary>
        /// Exact comparison. 0.1 K + 0.2 K is not Equal to 0.3 K, so use the epsilon overload for
        /// computed values.
        /// </summary>
        public bool Equals(Kelvin other) => Value.Equals(other.Value);

        public override bool Equals(object obj) => obj is Kelvin a && Equals(a);

        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Invariant culture always prints '.' as the separator, e.g. 273.15 gives "273.15", with
        /// no unit appended.
        /// </summary>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Допустимый интервал, в котором будет выполняться сравнение
        /// </summary>
        /// <param name="other">Второй объект</param>
        /// <param name="epsilon">Погрешность округлений</param>
        [Pure]
        public bool Equals(Kelvin other, Kelvin epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

        /// <summary>
        /// Abs(-5 K) = 5 K. Only the sign changes, so the result is always finite.
        /// </summary>
        [Pure]
        public static Kelvin Abs(Kelvin kelvin) => new(Math.Abs(kelvin.Value));

        /// <summary>
        /// Наибольшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Kelvin Max(Kelvin left, Kelvin right) => left.Value > right.Value ? left : right;

        /// <summary>
        /// Наименьшее из значений
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public static Kelvin Min(Kelvin left, Kelvin right) => left.Value < right.Value ? left : right;
    }
}
