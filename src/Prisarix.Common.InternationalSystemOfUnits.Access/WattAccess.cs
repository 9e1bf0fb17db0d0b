/*
 * Converts a Watt to its raw double and back, unscaled.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class WattAccess
{
    public double ValueInWatt(Watt watt) => watt.Value;

    public Watt FromWatt(double value) => new(value);
}
