/*
 * Catalog family for alternating-current equipment: rated current, number of poles and rated
 * working voltage, all under one shared group string. The constructor body calls Initialize, and
 * C# runs the property initializers first, so all three descriptions exist by then.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Electricity;

using System.Collections.Generic;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("c8be0586-652a-4a7a-a75c-46f720f6f4e4")]
public sealed class КаталогЭлектрооборудованиеПеременногоТокаDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Shares its C# name and label with the direct-current family, but its identifier string
    /// differs, so the two are separate descriptions.
    /// </summary>
    public IExchangePropertyDescription<Current> НоминальныйТокIn { get; } = new ExchangePropertyDescription<Current>("6f064f90-4d9e-4798-bc9b-83c928292020", "Номинальный ток In", "Электрооборудование переменного тока", "Номинальный переменный ток In");
    /// <summary>
    /// Pole entries are text built from the pole count plus optional N (neutral) and PE (protective
    /// earth) markers, for example 3P+N+PE. The entry '-' closes the list.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> КоличествоПолюсов { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("3e98bc31-6bb5-43b4-80a9-7f8a2f1ad067", "Количество полюсов", "Электрооборудование переменного тока", "", rangeValidValues: new List<string> {"1P", "1P+N", "1P+N+PE", "2P", "2P+N", "2P+N+PE", "3P", "3P+N", "3P+N+PE", "4P", "4P+PE", "-"});
    public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; } = new ExchangePropertyDescription<Voltage>("871a56a9-f222-47e5-995a-62285c003baf", "Номинальное рабочее напряжение Un", "Электрооборудование переменного тока", "Номинальное рабочее напряжение переменного тока Un");

    protected override string FamilyName => "Каталог. Электрооборудование переменного тока";

    public КаталогЭлектрооборудованиеПеременногоТокаDefinition()
    {
        Initialize();
    }
}
