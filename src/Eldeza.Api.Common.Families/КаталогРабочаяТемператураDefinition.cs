/*
 * Defines a catalog family with lower and upper bounds of operating temperature. Both are
 * Temperature-typed and grouped under "Исполнение" together with the climate, IP and IK
 * properties.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("33a9986b-2b07-4e65-98ed-c78af99dfdc4")]
public sealed class КаталогРабочаяТемператураDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Temperature> НижняяГраницаРабочейТемпературы { get; } = new ExchangePropertyDescription<Temperature>
    (
        "3ced10ea-f55c-4fec-94df-043f3c611d96",
        "Нижняя граница рабочей температуры",
        "Исполнение",
        ""
    );

    /// <summary>
    /// The two bounds are independent descriptions with separate IDs, and nothing in this class
    /// relates the upper bound to the lower one.
    /// </summary>
    public IExchangePropertyDescription<Temperature> ВерхняяГраницаРабочейТемпературы { get; } = new ExchangePropertyDescription<Temperature>
    (
        "45e3534b-7971-4172-9ba2-0a92cba52683",
        "Верхняя граница рабочей температуры",
        "Исполнение",
        ""
    );

    public КаталогРабочаяТемператураDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Рабочая температура";
}
