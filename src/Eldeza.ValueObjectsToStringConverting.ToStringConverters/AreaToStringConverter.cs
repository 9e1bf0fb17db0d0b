/*
 * Formats an Area as the ValueInSquareMeter number for its SquareMeter value, with up to three
 * decimals, then a space and the localized square-meter label from Strings.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Localization;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AreaToStringConverter : ToStringConverter<Area>
{
    protected override string ConvertInner(Area area)
    {
        // A null area is rejected here, before its SquareMeter property is read.
        Guard.ThrowIf.Argument.IsNull(area);
        return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(area.SquareMeter).ToString("0.###;-0.###;0") + " " + Strings.SquareMeter;
    }
}
