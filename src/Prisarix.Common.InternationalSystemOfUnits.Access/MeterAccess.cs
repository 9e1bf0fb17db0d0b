/*
 * Lengths are stored in metres; the millimetre reader and builder scale by 1000, so
 * FromMillimeter(1500) gives 1.5 m.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Lengths as numbers.
/// </summary>
[PublicAPI]
public sealed class MeterAccess
{
    public double ValueInMeter(Meter meter) => meter.Value;

    public double ValueInMillimeter(Meter meter) => meter.Value * 1000d;

    public Meter FromMeter(double value) => new(value);

    public Meter FromMillimeter(double value) => new(value / 1000d);
}
