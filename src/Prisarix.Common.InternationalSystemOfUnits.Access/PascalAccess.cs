/*
 * Reads a pressure as its stored number in pascals, and builds one from pascals unscaled.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Pressures as numbers.
/// </summary>
[PublicAPI]
public sealed class PascalAccess
{
    public double ValueInPascal(Pascal pascal) => pascal.Value;

    public Pascal FromPascal(double value) => new(value);
}
