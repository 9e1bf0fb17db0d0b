/*
 * Formats a Distance as the ValueInMillimeter number for its Meter value, with up to three
 * decimals, then a space and the localized Mm label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DistanceToStringConverter : ToStringConverter<Distance>
{
    protected override string ConvertInner(Distance distance)
    {
        // Same millimeter formatting as the Length and Meter converters.
        return ValueObjectsAccess.Meter.ValueInMillimeter(distance.Meter).ToString("0.###;-0.###;0") + " " + Strings.Mm;
    }
}
