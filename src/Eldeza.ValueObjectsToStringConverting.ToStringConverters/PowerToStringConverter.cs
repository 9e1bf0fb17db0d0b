/*
 * Shows a power as its watt value with up to three decimals, followed by a space and the localized
 * watt unit. For example, 1500.25 W prints "1500.25" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PowerToStringConverter
    : ToStringConverter<Power>
{
    protected override string ConvertInner(Power power)
        => $"{power.Watt.ValueInWatt().ToString("0.###;-0.###;0")} {Strings.Watt}";
}
