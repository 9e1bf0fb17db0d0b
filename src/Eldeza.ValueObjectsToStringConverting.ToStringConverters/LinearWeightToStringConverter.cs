/*
 * Formats a LinearWeight as the ValueInKilogramPerMeter number, with up to three decimals, then a
 * space and the localized kilogram-per-meter label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LinearWeightToStringConverter : ToStringConverter<LinearWeight>
{
    protected override string ConvertInner(LinearWeight linearWeight)
    {
        // Null is rejected before the KilogramPerMeter property is read.
        Guard.ThrowIf.Argument.IsNull(linearWeight);
        // For example, 7.80049 rounds to 7.800 and prints as "7.8".
        return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(linearWeight.KilogramPerMeter).ToString("0.###;-0.###;0") + " " + Strings.KilogramPerMeter;
    }
}
