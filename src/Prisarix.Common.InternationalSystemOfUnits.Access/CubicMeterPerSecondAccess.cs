/*
 * Reads a volumetric flow as its stored number, which is already in cubic metres per second, and
 * builds one from such a number unscaled.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Volumetric flows as numbers.
/// </summary>
[PublicAPI]
public sealed class CubicMeterPerSecondAccess
{
    public double ValueInCubicMeterPerSecond(CubicMeterPerSecond cubicMeterPerSecond) => cubicMeterPerSecond.Value;

    public CubicMeterPerSecond FromCubicMeterPerSecond(double value) => new(value);
}
