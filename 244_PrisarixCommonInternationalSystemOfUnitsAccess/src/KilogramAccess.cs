using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Masses as numbers.
/// </summary>
[PublicAPI]
public sealed class KilogramAccess
{
    public double ValueInGram(Kilogram kilogram) => kilogram.Value * 1000d;
}
