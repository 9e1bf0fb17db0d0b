/*
 * Masses are stored in kilograms; ValueInGram multiplies by 1000 here, while FromGram delegates to
 * the double extension, which divides by 1000.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Masses as numbers.
/// </summary>
[PublicAPI]
public sealed class KilogramAccess
{
    public double ValueInGram(Kilogram kilogram) => kilogram.Value * 1000d;

    public double ValueInKilogram(Kilogram kilogram) => kilogram.Value;

    public Kilogram FromKilogram(double value) => new(value);

    public Kilogram FromGram(double value) => value.FromGram();
}
