/*
 * Formats an Angle as the number from ValueObjectsAccess.Radian.ValueInDegree for its Radian
 * value, with up to three decimals, followed by a space and a degree sign.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class AngleToStringConverter : ToStringConverter<Angle>
{
    protected override string ConvertInner(Angle angle)
    {
        return ValueObjectsAccess.Radian.ValueInDegree(angle.Radian).ToString("0.###;-0.###;0") + " °";
    }
}
