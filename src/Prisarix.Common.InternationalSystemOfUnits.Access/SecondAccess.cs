/*
 * Converts a Second to its raw double and back, unscaled.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class SecondAccess
{
    public double ValueInSecond(Second second) => second.Value;

    public Second FromSecond(double value) => new(value);
}
