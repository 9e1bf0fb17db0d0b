/*
 * Exposes an Ohm's stored number, in ohms, as a double.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public static class OhmExtensions
{
    public static double ValueInOhm(this Ohm ohm) => ohm.Value;
}
