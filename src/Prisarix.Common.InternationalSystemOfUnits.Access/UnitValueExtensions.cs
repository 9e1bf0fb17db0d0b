/*
 * Reads unit values as doubles; most return the stored number, while degrees, millimetres and
 * cubic metres per hour are scaled from it.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// SI unit values as numbers in the units they are shown in.
/// </summary>
[PublicAPI]
public static class UnitValueExtensions
{
    private const double SecondsInHour = 3600d;

    /// <summary>
    /// Lets ValueObjectsAccess.Radian give degrees by forwarding to the Radian extension below,
    /// which multiplies by 180/π.
    /// </summary>
    public static double ValueInDegree(this RadianAccess access, Radian radian) => radian.ValueInDegree();

    public static double ValueInDegree(this Radian radian) => radian.Value * 180d / Math.PI;

    /// <summary>
    /// Goes through the shared MeterAccess instance, which multiplies by 1000, so 0.25 m reads as
    /// 250.
    /// </summary>
    public static double ValueInMillimeter(this Meter meter) => ValueObjectsAccess.Meter.ValueInMillimeter(meter);

    public static double ValueInKilogram(this Kilogram kilogram) => kilogram.Value;

    public static double ValueInSecond(this Second second) => second.Value;

    public static double ValueInWatt(this Watt watt) => watt.Value;

    public static double ValueInVolt(this Volt volt) => volt.Value;

    public static double ValueInOhmPerMeter(this OhmPerMeter ohmPerMeter) => ohmPerMeter.Value;

    /// <summary>
    /// Multiplies by seconds per hour: 2 m³/s reads as 7200 m³/h.
    /// </summary>
    public static double ValueInCubicMeterPerHour(this CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value * SecondsInHour;
}
