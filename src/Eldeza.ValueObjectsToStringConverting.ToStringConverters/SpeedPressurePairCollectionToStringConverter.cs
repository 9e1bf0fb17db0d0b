/*
 * Lists speed and pressure pairs as localized entries joined by ", ". Each entry is built from the
 * pressure in pascals and the speed in meters per second, with their unit labels.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedPressurePairCollectionToStringConverter
    : ToStringConverter<IReadOnlyList<SpeedPressurePair>>
{
    protected override string ConvertInner(IReadOnlyList<SpeedPressurePair> speedPressureCollection)
    {
        Guard.ThrowIf.Argument.IsNull(speedPressureCollection, nameof(speedPressureCollection));

        // The resource template receives the pressure value, the pascal label, the speed value and
        // the speed label, in that order. An empty list yields an empty string.
        return string.Join(", ", speedPressureCollection.Select(pair
            => Strings.SpeedPressurePairValue(
                Format(pair.Pressure),
                Strings.Pa,
                Format(pair.Speed),
                Strings.MeterPerSecond
            ))
        );
    }

    /// <summary>
    /// These two overloads are chosen by argument type. Both round to three decimals and never
    /// print "-0".
    /// </summary>
    private static string Format(Speed speed)
        => speed.MeterPerSecond.ValueInMeterPerSecond().ToString("0.###;-0.###;0");

    private static string Format(Pressure pressure)
        => pressure.Pascal.ValueInPascal().ToString("0.###;-0.###;0");
}
