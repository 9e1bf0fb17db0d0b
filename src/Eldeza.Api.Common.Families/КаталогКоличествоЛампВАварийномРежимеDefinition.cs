/*
 * Defines a catalog family with one unsigned integer property counting lamps that work in
 * emergency mode. It is grouped under "Работа в аварийном режиме", like the emergency run-time
 * property of the БАП family.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("b021b041-b328-4054-907f-093ee152e5ff")]
public sealed class КаталогКоличествоЛампВАварийномРежимеDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<uint> КоличествоЛампРаботающихВАварийномРежиме { get; } = new ExchangePropertyDescription<uint>
    (
        "a2b5dfea-bb88-4a07-a749-7266d6609583",
        "Количество ламп, работающих в аварийном режиме",
        "Работа в аварийном режиме",
        ""
    );

    public КаталогКоличествоЛампВАварийномРежимеDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Количество ламп в аварийном режиме";
}
