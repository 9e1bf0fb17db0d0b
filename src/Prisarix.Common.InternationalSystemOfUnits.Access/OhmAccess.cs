/*
 * Reads a resistance through the Ohm extension ValueInOhm, which returns the stored number.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class OhmAccess
{
    public double ValueInOhm(Ohm ohm) => ohm.ValueInOhm();
}
