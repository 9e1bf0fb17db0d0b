using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Densities per metre as numbers.
/// </summary>
[PublicAPI]
public sealed class ScalarPerMeterAccess
{
    public ScalarPerMeter FromScalarPerMeter(double value) => new(value);

    public double ValueInScalarPerMeter(ScalarPerMeter value) => value.Value;
}
