/*
 * Formats a Luminance as the ValueInCandelaPerSquareMeter number, with up to three decimals, then
 * a space and the localized candela-per-square-meter label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LuminanceToStringConverter : ToStringConverter<Luminance>
{
    protected override string ConvertInner(Luminance luminance)
    {
        // Numbers are rounded, not cut: 0.0006 gives "0.001".
        return ValueObjectsAccess.CandelaPerSquareMeter.ValueInCandelaPerSquareMeter(luminance.CandelaPerSquareMeter).ToString("0.###;-0.###;0") + " " + Strings.CandelaPerSquareMeter;
    }
}
