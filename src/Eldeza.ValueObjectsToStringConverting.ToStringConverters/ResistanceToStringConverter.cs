/*
 * Shows a resistance as its ohm value with up to three decimals, then a space and the localized
 * ohm unit. For example, 0.12345 Ω prints as "0.123" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ResistanceToStringConverter
    : ToStringConverter<Resistance>
{
    protected override string ConvertInner(Resistance resistance)
        => $"{resistance.Ohm.ValueInOhm().ToString("0.###;-0.###;0")} {Strings.Ohm}";
}
