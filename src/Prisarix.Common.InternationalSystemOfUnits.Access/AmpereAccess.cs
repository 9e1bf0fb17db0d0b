/*
 * Converts an Ampere to its raw double and back, with no scaling in either direction.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class AmpereAccess
{
    public double ValueInAmpere(Ampere ampere) => ampere.Value;

    public Ampere FromAmpere(double value) => new(value);
}
