/*
 * Defines a catalog family with one CalendarTimeInterval property for the equipment verification
 * period, grouped under "Поверка оборудования".
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("c91e01c0-3569-4cbf-83b5-93be5befeeab")]
public sealed class КаталогПоверкаОборудованияDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<CalendarTimeInterval> ПериодПоверки { get; } = new ExchangePropertyDescription<CalendarTimeInterval>
    (
        "e65bfd70-150d-4ecc-93c8-229179a99732",
        "Период поверки",
        "Поверка оборудования",
        ""
    );

    public КаталогПоверкаОборудованияDefinition()
    {
        // Runs in the constructor body, after ПериодПоверки has been assigned by its initializer.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Поверка оборудования";
}
