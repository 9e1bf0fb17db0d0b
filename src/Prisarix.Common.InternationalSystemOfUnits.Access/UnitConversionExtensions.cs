/*
 * Turns plain doubles into unit values and unit values back into doubles. Most pairs pass the
 * number through unchanged, while grams and Celsius are scaled or shifted to the stored SI unit.
 * KilogramAccess and KelvinAccess delegate their gram and Celsius conversions here.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Numbers in a named unit to SI unit values and back.
/// </summary>
[PublicAPI]
public static class UnitConversionExtensions
{
    /// <summary>
    /// Kelvin reading of 0 °C; FromCelsius adds it and ValueInCelsius subtracts it, so a round trip
    /// returns the input up to floating-point rounding.
    /// </summary>
    private const double CelsiusZeroInKelvin = 273.15;

    public static Meter FromMeter(this double value) => new(value);

    public static SquareMeter FromSquareMeter(this double value) => new(value);

    public static Kilogram FromGram(this double value) => new(value / 1000d);

    /// <summary>
    /// 25 °C becomes 298.15 K.
    /// </summary>
    public static Kelvin FromCelsius(this double value) => new(value + CelsiusZeroInKelvin);

    public static CubicMeterPerSecond FromCubicMeterPerSecond(this double value) => new(value);

    public static MeterPerSecond FromMeterPerSecond(this double value) => new(value);

    public static Pascal FromPascal(this double value) => new(value);

    public static Ohm FromOhm(this double value) => new(value);

    public static double ValueInMeterPerSecond(this MeterPerSecond meterPerSecond) => meterPerSecond.Value;

    public static double ValueInPascal(this Pascal pascal) => pascal.Value;

    public static double ValueInSquareMeter(this SquareMeter squareMeter) => squareMeter.Value;

    public static double ValueInCelsius(this Kelvin kelvin) => kelvin.Value - CelsiusZeroInKelvin;

    public static double ValueInGram(this Kilogram kilogram) => kilogram.Value * 1000d;

    public static double ValueInCubicMeterPerSecond(this CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value;
}
