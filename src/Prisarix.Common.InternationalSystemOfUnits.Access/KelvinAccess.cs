/*
 * Reads and builds kelvin temperatures directly; the Celsius pair delegates to the shared
 * extensions that shift by 273.15.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class KelvinAccess
{
    public double ValueInKelvin(Kelvin kelvin) => kelvin.Value;

    public Kelvin FromKelvin(double value) => new(value);

    public Kelvin FromCelsius(double value) => value.FromCelsius();

    public double ValueInCelsius(Kelvin kelvin) => kelvin.ValueInCelsius();
}
