/*
 * Turns one speed-pressure pair into display text. The pressure in pascals and the speed in metres
 * per second, each with at most three decimals, fill the localized pair template together with
 * their unit names.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedPressurePairToStringConverter
    : ToStringConverter<SpeedPressurePair>
{
    /// <summary>
    /// One pair as the collection converter shows each of its pairs: pressure before speed.
    /// </summary>
    protected override string ConvertInner(SpeedPressurePair pair)
    {
        // A null pair fails here, before any member access below.
        Guard.ThrowIf.Argument.IsNull(pair);

        return Strings.SpeedPressurePairValue(
            pair.Pressure.Pascal.ValueInPascal().ToString("0.###;-0.###;0"),
            Strings.Pa,
            pair.Speed.MeterPerSecond.ValueInMeterPerSecond().ToString("0.###;-0.###;0"),
            Strings.MeterPerSecond);
    }
}
