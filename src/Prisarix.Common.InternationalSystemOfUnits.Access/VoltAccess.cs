/*
 * Converts a Volt to its raw double and back, unscaled.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class VoltAccess
{
    public double ValueInVolt(Volt volt) => volt.Value;

    public Volt FromVolt(double value) => new(value);
}
