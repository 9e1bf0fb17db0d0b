/*
 * Shows a speed in meters per second, rounded to three decimals and followed by the localized
 * unit. For example, 12.3456 m/s prints "12.346" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedToStringConverter
    : ToStringConverter<Speed>
{
    protected override string ConvertInner(Speed speed)
        => $"{speed.MeterPerSecond.ValueInMeterPerSecond().ToString("0.###;-0.###;0")} {Strings.MeterPerSecond}";
}
