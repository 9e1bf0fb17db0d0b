/*
 * Rescales a stored metres-per-second speed into other units; the access argument is never read
 * and only hosts these extensions.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Speeds in other units.
/// </summary>
[PublicAPI]
public static class MeterPerSecondAccessUnitExtensions
{
    /// <summary>
    /// 3600 seconds per hour divided by 1000 metres per kilometre gives 3.6, so 10 m/s reads as 36
    /// km/h.
    /// </summary>
    public static double ValueInKilometerPerHour(this MeterPerSecondAccess access, MeterPerSecond meterPerSecond) => meterPerSecond.Value * 3.6;

    public static double ValueInKilometerPerSecond(this MeterPerSecondAccess access, MeterPerSecond meterPerSecond) => meterPerSecond.Value / 1000;

    public static double ValueInMeterPerHour(this MeterPerSecondAccess access, MeterPerSecond meterPerSecond) => meterPerSecond.Value * 3600;

    public static double ValueInMillimeterPerSecond(this MeterPerSecondAccess access, MeterPerSecond meterPerSecond) => meterPerSecond.Value * 1000;

    /// <summary>
    /// Millimetres per metre times seconds per hour: 0.001 m/s reads as 3600 mm/h.
    /// </summary>
    public static double ValueInMillimeterPerHour(this MeterPerSecondAccess access, MeterPerSecond meterPerSecond) => meterPerSecond.Value * 1000 * 3600;
}
