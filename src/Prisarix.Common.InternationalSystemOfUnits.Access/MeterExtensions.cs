using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// A length as a number of metres.
/// </summary>
[PublicAPI]
public static class MeterExtensions
{
    public static double ValueInMeter(this Meter meter) => meter.Value;
}
