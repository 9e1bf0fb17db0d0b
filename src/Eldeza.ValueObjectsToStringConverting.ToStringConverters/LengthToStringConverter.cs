/*
 * Formats a Length as the millimeter number for its Meter value, with up to three decimals, then a
 * space and the localized Mm label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LengthToStringConverter : ToStringConverter<Length>
{
    protected override string ConvertInner(Length length)
    {
        // A null length is rejected before its Meter property is read.
        Guard.ThrowIf.Argument.IsNull(length);
        // For example, a millimeter value of 1500 gives "1500" and the label.
        return ValueObjectsAccess.Meter.ValueInMillimeter(length.Meter).ToString("0.###;-0.###;0") + " " + Strings.Mm;
    }
}
