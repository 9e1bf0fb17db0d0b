/*
 * Shows a voltage as its volt value, rounded to three decimals, then a space and the localized
 * volt unit. For example, 230 V prints "230" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VoltageToStringConverter
    : ToStringConverter<Voltage>
{
    protected override string ConvertInner(Voltage voltage)
        => $"{voltage.Volt.ValueInVolt().ToString("0.###;-0.###;0")} {Strings.Volt}";
}
