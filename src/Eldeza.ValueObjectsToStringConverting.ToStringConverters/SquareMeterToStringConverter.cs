/*
 * Shows an area in square meters with up to three decimals and the localized square-meter unit. A
 * value of 2.0 prints "2" because the # digits drop trailing zeros.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SquareMeterToStringConverter
    : ToStringConverter<SquareMeter>
{
    protected override string ConvertInner(SquareMeter squareMeter)
        => $"{squareMeter.ValueInSquareMeter().ToString("0.###;-0.###;0")} {Strings.SquareMeter}";
}
