/*
 * Linear density is stored in kilograms per metre; FromGramPerMeter divides by 1000, so 250 g/m
 * becomes 0.25 kg/m.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class KilogramPerMeterAccess
{
    public double ValueInKilogramPerMeter(KilogramPerMeter kilogramPerMeter) => kilogramPerMeter.Value;

    public KilogramPerMeter FromKilogramPerMeter(double value) => new(value);

    public KilogramPerMeter FromGramPerMeter(double value) => new(value / 1000d);
}
