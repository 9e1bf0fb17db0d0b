/*
 * Formats a LuminousFlux as the ValueInLumen number, with up to three decimals, then a space and
 * the localized lumen label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LuminousFluxToStringConverter : ToStringConverter<LuminousFlux>
{
    protected override string ConvertInner(LuminousFlux luminousFlux)
    {
        // The pattern has no grouping, so 1200.5 gives "1200.5" with no thousands separator.
        return ValueObjectsAccess.Lumen.ValueInLumen(luminousFlux.Lumen).ToString("0.###;-0.###;0") + " " + Strings.Lumen;
    }
}
