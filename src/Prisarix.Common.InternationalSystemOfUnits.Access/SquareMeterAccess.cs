/*
 * Areas are stored in square metres; a square metre holds 1,000,000 mm², so
 * FromSquareMillimeter(2500000) gives 2.5 m².
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Areas as numbers.
/// </summary>
[PublicAPI]
public sealed class SquareMeterAccess
{
    public double ValueInSquareMeter(SquareMeter squareMeter) => squareMeter.Value;

    public SquareMeter FromSquareMeter(double value) => new(value);

    public SquareMeter FromSquareMillimeter(double value) => new(value / 1_000_000d);
}
