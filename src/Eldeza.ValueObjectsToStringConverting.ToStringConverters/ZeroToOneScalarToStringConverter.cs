/*
 * Prints the scalar's double value with up to three decimals and no unit. For example, 0.33333
 * becomes "0.333" and 1 becomes "1".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ZeroToOneScalarToStringConverter
    : ToStringConverter<ZeroToOneScalar>
{
    protected override string ConvertInner(ZeroToOneScalar zeroToOneScalar)
        => ((double) zeroToOneScalar).ToString("0.###;-0.###;0");
}
