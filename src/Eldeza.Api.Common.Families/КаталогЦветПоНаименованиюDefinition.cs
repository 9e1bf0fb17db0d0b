/*
 * Catalog family for a colour given by name, with one string property. C# runs the property
 * initializer before the constructor body, so the description is already assigned when Initialize
 * is called.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("3c4f745a-edd9-47d4-91e2-f3b83127f137")]
public sealed class КаталогЦветПоНаименованиюDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<string> ЦветПоНаименованию { get; } = new ExchangePropertyDescription<string>("0e0099a4-65bb-4e29-ab37-abf1ee8d0a62", "Цвет по наименованию", "Дополнительные свойства");

    protected override string FamilyName => "Каталог. Цвет по наименованию";

    public КаталогЦветПоНаименованиюDefinition()
    {
        Initialize();
    }
}
