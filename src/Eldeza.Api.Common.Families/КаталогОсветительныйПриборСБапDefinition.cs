/*
 * Defines a catalog family for lighting devices with a БАП, holding one Time-typed property for
 * run time in emergency mode.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("0caa0013-bfbc-402d-aadd-c972c9eb6ef9")]
public sealed class КаталогОсветительныйПриборСБапDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Typed as Time, whereas the service and verification periods in their families use
    /// CalendarTimeInterval.
    /// </summary>
    public IExchangePropertyDescription<Time> ВремяРаботыВАварийномРежиме { get; } = new ExchangePropertyDescription<Time>
    (
        "ee6a5831-0fac-4370-8d2b-781b201ce76c",
        "Время работы в аварийном режиме",
        "Работа в аварийном режиме",
        ""
    );

    public КаталогОсветительныйПриборСБапDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Осветительный прибор с БАП";
}
