/*
 * Multiplies the stored square metres by 1e6, so 0.5 m² reads as 500000 mm²; the access argument
 * only hosts the extension.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Areas in other units.
/// </summary>
[PublicAPI]
public static class SquareMeterAccessUnitExtensions
{
    public static double ValueInSquareMillimeter(this SquareMeterAccess access, SquareMeter squareMeter) => squareMeter.Value * 1e6;
}
