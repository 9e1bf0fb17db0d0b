/*
 * Catalog family for a direct-current power consumer, with rated voltage, installed power and
 * starting-current ratio. It repeats three of the alternating-current consumer's properties under
 * its own identifier strings. Number of phases, power factor and efficiency class are declared
 * only by the alternating-current consumer family.
 */
using Eldeza.Api.Model;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("817a99e5-1e6f-46fb-89c5-b61dc26a89c7")]
public sealed class КаталогЭлектроприемникПостоянногоТокаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; } = new ExchangePropertyDescription<Voltage>("7eda718f-1b33-4209-900c-6ec0eb2fdf92", "Номинальное рабочее напряжение Un", "Электроприемник постоянного тока", "Номинальное рабочее напряжение электроприемника постоянного тока Un");
    public IExchangePropertyDescription<Power> УстановленнаяМощностьPinst { get; } = new ExchangePropertyDescription<Power>("527f7886-7913-41b6-aecb-39145ec4f1b8", "Установленная мощность Pinst", "Электроприемник постоянного тока");
    public IExchangePropertyDescription<NonNegativeScalar> ОтношениеПусковогоТокаКНоминальномуKstart { get; } = new ExchangePropertyDescription<NonNegativeScalar>("ba78f3bc-ec1f-4f5b-859f-648f39d0b7e5", "Отношение пускового тока к номинальному Kstart", "Электроприемник постоянного тока");

    protected override string FamilyName => "Каталог. Электроприемник постоянного тока";

    public КаталогЭлектроприемникПостоянногоТокаDefinition()
    {
        Initialize();
    }
}
