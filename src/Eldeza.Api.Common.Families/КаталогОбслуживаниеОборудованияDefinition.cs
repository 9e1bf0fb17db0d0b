/*
 * Defines a catalog family with one CalendarTimeInterval property giving the equipment service
 * period, grouped under "Обслуживание оборудования".
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("044077cb-3d18-4213-af0b-7eb8a2479e30")]
public sealed class КаталогОбслуживаниеОборудованияDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Uses the same value type as the verification period in the поверка family, but has its own
    /// ID and group.
    /// </summary>
    public IExchangePropertyDescription<CalendarTimeInterval> ПериодОбслуживания { get; } = new ExchangePropertyDescription<CalendarTimeInterval>
    (
        "9fec4d0e-04fd-4655-95d6-64c76dfe2915",
        "Период обслуживания",
        "Обслуживание оборудования",
        ""
    );

    public КаталогОбслуживаниеОборудованияDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Обслуживание оборудования";
}
