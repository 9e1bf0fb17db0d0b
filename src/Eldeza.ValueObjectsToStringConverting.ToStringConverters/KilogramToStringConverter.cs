/*
 * Formats a Kilogram as the ValueInKilogram number, with up to three decimals, then a space and
 * the localized Kg label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class KilogramToStringConverter : ToStringConverter<Kilogram>
{
    protected override string ConvertInner(Kilogram kilogram)
    {
        // For example, 12.34567 gives "12.346" followed by the label.
        return ValueObjectsAccess.Kilogram.ValueInKilogram(kilogram).ToString("0.###;-0.###;0") + " " + Strings.Kg;
    }
}
