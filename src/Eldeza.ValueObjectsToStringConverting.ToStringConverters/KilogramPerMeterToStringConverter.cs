/*
 * Shows a mass per length as its value in kilograms per metre, with at most three decimals,
 * followed by the localized unit label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class KilogramPerMeterToStringConverter : ToStringConverter<KilogramPerMeter>
{
    protected override string ConvertInner(KilogramPerMeter kilogramPerMeter)
    {
        // Trailing zeros are dropped (2.5000 gives "2.5"), and a value that rounds to zero, such
        // as -0.0004, takes the third section and shows "0", not "-0".
        return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(kilogramPerMeter).ToString("0.###;-0.###;0") + " " + Strings.KilogramPerMeter;
    }
}
