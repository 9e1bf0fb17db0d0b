/*
 * Formats a Money value as the ValueInConventionalUnits number, with up to three decimals, then a
 * space and the localized conventional-units label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MoneyToStringConverter : ToStringConverter<Money>
{
    protected override string ConvertInner(Money money)
    {
        // No currency symbol or culture currency format is used; the unit is always the label from
        // Strings.
        return ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(money.ConventionalUnits).ToString("0.###;-0.###;0") + " " + Strings.ConventionalUnits;
    }
}
