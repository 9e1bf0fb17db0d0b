/*
 * Rescales a stored kilograms-per-metre value into other units; the access argument is never read
 * and only hosts these extensions.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Linear weights in other units.
/// </summary>
[PublicAPI]
public static class KilogramPerMeterAccessUnitExtensions
{
    /// <summary>
    /// A metre is 1000 mm, so 2 kg/m reads as 0.002 kg/mm.
    /// </summary>
    public static double ValueInKilogramPerMillimeter(this KilogramPerMeterAccess access, KilogramPerMeter kilogramPerMeter) => kilogramPerMeter.Value / 1000;

    public static double ValueInGramPerMeter(this KilogramPerMeterAccess access, KilogramPerMeter kilogramPerMeter) => kilogramPerMeter.Value * 1000;
}
