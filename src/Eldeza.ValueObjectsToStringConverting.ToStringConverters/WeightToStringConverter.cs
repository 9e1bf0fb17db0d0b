/*
 * After the guard rejects a null weight, shows it in kilograms with at most three decimals and the
 * localized kilogram unit. For example, 2.5 kg prints "2.5" before the unit.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WeightToStringConverter
    : ToStringConverter<Weight>
{
    protected override string ConvertInner(Weight weight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return $"{weight.Kilogram.ValueInKilogram().ToString("0.###;-0.###;0")} {Strings.Kg}";
    }
}
