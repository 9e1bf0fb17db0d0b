/*
 * Prints a positive scalar's underlying double with up to three decimals and no unit. For example,
 * 2.50049 rounds to 2.500, which prints as "2.5".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PositiveScalarToStringConverter
    : ToStringConverter<PositiveScalar>
{
    protected override string ConvertInner(PositiveScalar positiveScalar)
        => ((double) positiveScalar).ToString("0.###;-0.###;0");
}
