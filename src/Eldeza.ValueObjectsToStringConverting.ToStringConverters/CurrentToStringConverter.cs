/*
 * Formats a Current as the ValueInAmpere number, with up to three decimals, followed by a space
 * and the localized ampere label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CurrentToStringConverter : ToStringConverter<Current>
{
    protected override string ConvertInner(Current current)
    {
        // For example, -0.0004 rounds to zero, so the third format section applies and the number
        // is "0" rather than "-0".
        return ValueObjectsAccess.Ampere.ValueInAmpere(current.Ampere).ToString("0.###;-0.###;0") + " " + Strings.Ampere;
    }
}
