using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RadianToStringConverter : ToStringConverter<Radian>
{
    /// <summary>
    /// Like an angle: radians are shown in degrees with at most three decimals.
    /// </summary>
    protected override string ConvertInner(Radian radian)
        => $"{radian.ValueInDegree().ToString("0.###;-0.###;0")} °";
}
