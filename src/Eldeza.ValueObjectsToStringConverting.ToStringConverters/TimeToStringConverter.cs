/*
 * Shows a duration in seconds with at most three decimals, plus the localized seconds unit. For
 * example, 0.0004 s rounds to zero and prints "0".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TimeToStringConverter
    : ToStringConverter<Time>
{
    protected override string ConvertInner(Time time)
        => $"{time.Second.ValueInSecond().ToString("0.###;-0.###;0")} {Strings.Second}";
}
