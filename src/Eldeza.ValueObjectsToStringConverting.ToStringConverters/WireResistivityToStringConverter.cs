/*
 * Shows a wire resistivity in ohms per meter, rounded to at most three decimals, then a space and
 * the localized ohm-per-meter unit. For example, 0.0172 prints "0.017" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WireResistivityToStringConverter
    : ToStringConverter<WireResistivity>
{
    protected override string ConvertInner(WireResistivity wireResistivity)
        => $"{wireResistivity.OhmPerMeter.ValueInOhmPerMeter().ToString("0.###;-0.###;0")} {Strings.OhmPerMeter}";
}
