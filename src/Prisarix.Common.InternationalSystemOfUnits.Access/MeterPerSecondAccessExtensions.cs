/*
 * Builds a speed from metres per second by forwarding to the double extension FromMeterPerSecond,
 * which applies no scaling.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Speeds from numbers.
/// </summary>
[PublicAPI]
public static class MeterPerSecondAccessExtensions
{
    public static MeterPerSecond FromMeterPerSecond(this MeterPerSecondAccess access, double value) => value.FromMeterPerSecond();
}
