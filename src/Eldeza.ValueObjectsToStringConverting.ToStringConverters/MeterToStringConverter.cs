/*
 * Formats a Meter as its millimeter number from ValueInMillimeter, with up to three decimals, then
 * a space and the localized Mm label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MeterToStringConverter : ToStringConverter<Meter>
{
    protected override string ConvertInner(Meter meter)
    {
        // Unlike Distance and Length, the input is the Meter itself, passed straight to
        // ValueInMillimeter.
        return ValueObjectsAccess.Meter.ValueInMillimeter(meter).ToString("0.###;-0.###;0") + " " + Strings.Mm;
    }
}
