/*
 * Supplies the numeric bounds and comparison tolerances for the unit structs, with one nested
 * static class per unit holding MaxValue, MinValue and usually Epsilon. Most units take their
 * bounds straight from the private Double class. Units formed as a product or quotient derive
 * their bounds by multiplying or dividing the bounds of their factors, so changing the base bound,
 * or the Seconds, SquareMeter, MeterPerSecond, Ohm or Volt bounds, moves every bound built on
 * them. Fields that use other classes or Math.Sqrt are static readonly and are computed when their
 * nested class is first used; the rest are compile-time constants.
 */
using System;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    internal static class InternationalSystemOfUnitsConstants
    {
        /// <summary>
        /// Inside this class the name Double resolves to this nested class, not System.Double, so
        /// every Double.MaxValue below means 9007199254740991 rather than the largest double.
        /// </summary>
        private static class Double
        {
            internal const double MaxValue = 9007199254740991;
            internal const double MinValue = -9007199254740991;
            internal const double Epsilon = 0.000001;
        }

        /// <summary>
        /// Decimal likewise shadows System.Decimal inside this class; it converts the base bounds
        /// for ConventionalUnit.
        /// </summary>
        private static class Decimal
        {
            internal static readonly decimal MaxValue = (decimal)Double.MaxValue;
            internal static readonly decimal MinValue = (decimal)Double.MinValue;
        }

        internal static class Ampere
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
        }

        internal static class CandelaPerSquareMeter
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
        }

        internal static class CubicMeter
        {
            /// <summary>
            /// The cube of the base bound is about 7.3e47, which is still a finite double.
            /// </summary>
            internal static readonly double MaxValue = Double.MaxValue * Double.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Double.MaxValue * Double.MaxValue * Double.MaxValue);
            internal static readonly double Epsilon = 0.000000000001;
        }

        /// <summary>
        /// Each nested class initializes on its own first use, so references to classes declared
        /// further down still work. Such references must never form a cycle, because a class that
        /// is still initializing would expose its readonly fields as zero.
        /// </summary>
        internal static class CubicMeterPerSecond
        {
            /// <summary>
            /// SquareMeter's bound (base squared) times MeterPerSecond's bound (square root of
            /// base) gives base^2.5, about 7.7e39. The minimum negates the product of two negative
            /// minima, giving -base^2.5. The epsilon is 1e-8 × 1e-6 = 1e-14.
            /// </summary>
            internal static readonly double MaxValue = SquareMeter.MaxValue * MeterPerSecond.MaxValue;
            internal static readonly double MinValue = -(SquareMeter.MinValue * MeterPerSecond.MinValue);
            internal static readonly double Epsilon = SquareMeter.Epsilon * MeterPerSecond.Epsilon;
        }

        internal static class ConventionalUnit
        {
            internal static readonly decimal MaxValue = Decimal.MaxValue;
            internal static readonly decimal MinValue = Decimal.MinValue;
        }

        internal static class Kelvin
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
        }

        internal static class Kilogram
        {
            internal const double Epsilon = 0.000001;
            /// <summary>
            /// The base bound squared is about 8.1e31.
            /// </summary>
            internal static readonly double MaxValue = Double.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Double.MaxValue * Double.MaxValue);
        }

        internal static class KilogramPerMeter
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class KilogramPerCubicMeter
        {
            /// <summary>
            /// The square root of the base bound is about 9.49e7; Math.Abs makes the minimum its
            /// exact negation.
            /// </summary>
            internal static readonly double MaxValue = Math.Sqrt(Double.MaxValue);
            internal static readonly double MinValue = -Math.Sqrt(Math.Abs(Double.MinValue));
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class Lumen
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
        }

        internal static class Meter
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.0001;
        }

        internal static class MeterPerSecond
        {
            /// <summary>
            /// The base bound divided by Seconds.MaxValue (square root of base) leaves the square
            /// root of base, about 9.49e7. The minimum divides two negatives, which gives a
            /// positive, and then negates it.
            /// </summary>
            internal static readonly double MaxValue = Double.MaxValue / Seconds.MaxValue;
            internal static readonly double MinValue = -(Double.MinValue / Seconds.MinValue);
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class NonNegativeScalar
        {
            internal const double MaxValue = Double.MaxValue;
            /// <summary>
            /// Zero itself is within range here, unlike PositiveScalar.
            /// </summary>
            internal const double MinValue = 0;
            internal const double Epsilon = 0.000001;
        }

        internal static class PositiveScalar
        {
            internal const double MaxValue = Double.MaxValue;
            /// <summary>
            /// Because both fields are const, this may use Epsilon from the next line; the lower
            /// bound is 2e-6, twice the tolerance.
            /// </summary>
            internal const double MinValue = 2 * Epsilon;
            internal const double Epsilon = 0.000001;
        }

        internal static class Ohm
        {
            internal const double Epsilon = 0.000001;
            internal static readonly double MaxValue = Double.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Double.MaxValue * Double.MaxValue);
        }
        
        internal static class OhmPerMeter
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class Pascal
        {
            internal const double Epsilon = 0.000001;
            internal static readonly double MaxValue = Double.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Double.MaxValue * Double.MaxValue);
        }

        internal static class PascalSecond
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            /// <summary>
            /// 1e-6 times Seconds.Epsilon (1e-6) gives 1e-12.
            /// </summary>
            internal static readonly double Epsilon = 0.000001 * Seconds.Epsilon;
        }

        internal static class PascalPerMeter
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class Radian
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
        }

        internal static class Radians
        {
            internal const double MaxValue = Double.MaxValue;
            internal const double MinValue = Double.MinValue;
            internal const double Epsilon = 0.000001;
            /// <summary>
            /// Math.PI is a const, so these derived angles are folded at compile time.
            /// </summary>
            internal const double Pi = Math.PI;
            internal const double PiDivTwo = Math.PI / 2.0;
            internal const double PiDivFour = Math.PI / 4.0;
            internal const double TwoPi = 2.0 * Math.PI;
        }

        internal static class ScalarPerMeter
        {
            internal static readonly double MaxValue = Double.MaxValue;
            internal static readonly double MinValue = Double.MinValue;
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class SquareMeter
        {
            internal static readonly double MaxValue = Double.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Double.MaxValue * Double.MaxValue);
            internal static readonly double Epsilon = 0.00000001;
        }

        internal static class SquareMeterPerSecond
        {
            /// <summary>
            /// The square root of base times base gives base^1.5, about 8.5e23; the epsilon is 1e-6
            /// × 1e-4 = 1e-10.
            /// </summary>
            internal static readonly double MaxValue = MeterPerSecond.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(MeterPerSecond.MinValue * Double.MinValue);
            internal static readonly double Epsilon = MeterPerSecond.Epsilon * 0.0001;
        }

        internal static class Seconds
        {
            /// <summary>
            /// Math.Sqrt cannot appear in a const, so these are static readonly; the bound is about
            /// 9.49e7.
            /// </summary>
            internal static readonly double MaxValue = Math.Sqrt(Double.MaxValue);
            internal static readonly double MinValue = -Math.Sqrt(Math.Abs(Double.MinValue));
            internal static readonly double Epsilon = 0.000001;
        }

        internal static class Volt
        {
            /// <summary>
            /// Ohm's bound (base squared) times base gives base cubed, about 7.3e47; the minimum is
            /// -base^3.
            /// </summary>
            internal static readonly double MaxValue = Ohm.MaxValue * Double.MaxValue;
            internal static readonly double MinValue = -(Ohm.MinValue * Double.MinValue);
            internal static readonly double Epsilon = 0.000000000001;
        }

        internal static class Watt
        {
            /// <summary>
            /// Base times Volt.MaxValue gives base^4, about 6.6e63; the epsilon is 1e-6 × 1e-12 =
            /// 1e-18.
            /// </summary>
            internal static readonly double MaxValue = Double.MaxValue * Volt.MaxValue;
            internal static readonly double MinValue = -(Double.MinValue * Volt.MinValue);
            internal static readonly double Epsilon = 0.000001 * Volt.Epsilon;
        }

        internal static class ZeroToOneScalar
        {
            /// <summary>
            /// Defines the closed range 0 to 1 that ZeroToOneScalar's constructor checks.
            /// </summary>
            internal const double MaxValue = 1;
            internal const double MinValue = 0;
            internal const double Epsilon = 0.000001;
        }
    }
}
