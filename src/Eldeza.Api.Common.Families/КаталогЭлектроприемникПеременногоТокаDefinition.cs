/*
 * Catalog family for an alternating-current power consumer: installed power, number of phases,
 * power factor, starting-current ratio, energy-efficiency class and rated voltage. Four of the six
 * properties are quantities typed by value objects, and two are enumerated lists of text entries.
 * Initialize runs in the constructor body after all six initializers have assigned their
 * descriptions.
 */
using Eldeza.Api.Model;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

using System.Collections.Generic;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("adc3562c-1d9e-4fa2-b12e-5d5641414486")]
public sealed class КаталогЭлектроприемникПеременногоТокаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Power> УстановленнаяМощностьPinst { get; } = new ExchangePropertyDescription<Power>("44ec3d4c-ef8a-4975-bafe-748058859a73", "Установленная мощность Pinst", "Электроприемник переменного тока");
    /// <summary>
    /// Phase counts are the text entries '1', '2', '3' or '-' of an enumerated list, not integers.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> КоличествоФаз { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("7d3a3090-80c2-4b5b-84d8-07f36bb3ad2d", "Количество фаз", "Электроприемник переменного тока", "", rangeValidValues: new List<string> {"1", "2", "3", "-"});
    public IExchangePropertyDescription<ZeroToOneScalar> КоэффициентМощностиCosϕ { get; } = new ExchangePropertyDescription<ZeroToOneScalar>("e5c4688c-92de-43e6-a1d0-f1886127aeb0", "Коэффициент мощности cosϕ", "Электроприемник переменного тока");
    /// <summary>
    /// Kstart is a unitless NonNegativeScalar. For example, a consumer drawing 42 A at start and 6
    /// A at its rated current has Kstart = 42 / 6 = 7.
    /// </summary>
    public IExchangePropertyDescription<NonNegativeScalar> ОтношениеПусковогоТокаКНоминальномуKstart { get; } = new ExchangePropertyDescription<NonNegativeScalar>("4840dae4-fa51-41c9-b1a7-1c08cf41030b", "Отношение пускового тока к номинальному Kstart", "Электроприемник переменного тока");
    /// <summary>
    /// Efficiency classes run from A+++ down to G in list order, followed by '-'.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> КлассЭнергетическойЭффективности { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("5a594863-205b-4e5c-b2d2-ceba1812cbbb", "Класс энергетической эффективности", "Электроприемник переменного тока", "", rangeValidValues: new List<string> {"A+++", "A++", "A+", "A", "B", "C", "D", "E", "F", "G", "-"});
    public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; } = new ExchangePropertyDescription<Voltage>("efce4ec1-589f-4582-8307-71566e6046be", "Номинальное рабочее напряжение Un", "Электроприемник переменного тока", "Номинальное рабочее напряжение электроприемника переменного тока Un");

    protected override string FamilyName => "Каталог. Электроприемник переменного тока";

    public КаталогЭлектроприемникПеременногоТокаDefinition()
    {
        Initialize();
    }
}
