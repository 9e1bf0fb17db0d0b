/*
 * Converts the angle from radians to degrees and prints it with up to three decimals and a fixed,
 * non-localized degree sign. For example, π/2 rad prints as "90 °".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PrincipalAngleToStringConverter
    : ToStringConverter<PrincipalAngle>
{
    protected override string ConvertInner(PrincipalAngle principalAngle)
        => $"{principalAngle.Radian.ValueInDegree().ToString("0.###;-0.###;0")} °";
}
