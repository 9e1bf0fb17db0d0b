/*
 * Reads a speed as its stored number, already in metres per second.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Speeds as numbers.
/// </summary>
[PublicAPI]
public sealed class MeterPerSecondAccess
{
    public double ValueInMeterPerSecond(MeterPerSecond meterPerSecond) => meterPerSecond.Value;
}
