/*
 * Adds hour and cubic-millimetre views to the flow access object by scaling the stored
 * cubic-metres-per-second number; the value readers never touch the access instance, which only
 * hosts the extensions.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Volumetric flows in and from other units.
/// </summary>
[PublicAPI]
public static class CubicMeterPerSecondAccessUnitExtensions
{
    public static double ValueInCubicMeterPerHour(this CubicMeterPerSecondAccess access, CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value * 3600;

    /// <summary>
    /// Divides by 3600 seconds per hour and hands off to FromCubicMeterPerSecond, so 7200 m³/h
    /// gives 2 m³/s.
    /// </summary>
    public static CubicMeterPerSecond FromCubicMeterPerHour(this CubicMeterPerSecondAccess access, double value) => access.FromCubicMeterPerSecond(value / 3600);

    /// <summary>
    /// One cubic metre holds 1e9 cubic millimetres, times 3600 for the hour: 1e-6 m³/s reads as
    /// 3600000 mm³/h.
    /// </summary>
    public static double ValueInCubicMillimeterPerHour(this CubicMeterPerSecondAccess access, CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value * 1e9 * 3600;

    public static double ValueInCubicMillimeterPerSecond(this CubicMeterPerSecondAccess access, CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value * 1e9;
}
