/*
 * Converts an OhmPerMeter to its raw double and back, without any unit scaling.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class OhmPerMeterAccess
{
    public double ValueInOhmPerMeter(OhmPerMeter ohmPerMeter) => ohmPerMeter.Value;

    public OhmPerMeter FromOhmPerMeter(double value) => new(value);
}
