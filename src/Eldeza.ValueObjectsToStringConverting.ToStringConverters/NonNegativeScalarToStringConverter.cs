/*
 * Formats a NonNegativeScalar by converting it to double and printing up to three decimals, with
 * no unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NonNegativeScalarToStringConverter : ToStringConverter<NonNegativeScalar>
{
    protected override string ConvertInner(NonNegativeScalar nonNegativeScalar)
    {
        // The cast relies on a conversion operator from NonNegativeScalar to double.
        return ((double)nonNegativeScalar).ToString("0.###;-0.###;0");
    }
}
