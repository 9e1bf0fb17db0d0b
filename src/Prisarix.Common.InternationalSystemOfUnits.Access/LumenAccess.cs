/*
 * Converts a Lumen to its raw double and back, with no scaling.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class LumenAccess
{
    public double ValueInLumen(Lumen lumen) => lumen.Value;

    public Lumen FromLumen(double value) => new(value);
}
