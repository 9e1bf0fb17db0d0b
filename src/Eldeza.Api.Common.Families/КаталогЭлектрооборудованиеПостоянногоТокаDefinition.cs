/*
 * Catalog family for direct-current equipment, with rated current and rated working voltage.
 * Unlike the alternating-current family, it has no number-of-poles list.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("61e9df7a-2f4e-401a-acc0-20ee4d090a16")]
public sealed class КаталогЭлектрооборудованиеПостоянногоТокаDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Same name and label as the alternating-current property, but with a different identifier
    /// string and a note that says direct current.
    /// </summary>
    public IExchangePropertyDescription<Current> НоминальныйТокIn { get; } = new ExchangePropertyDescription<Current>("a076ccf9-5c4c-43ec-9c42-5957956b7771", "Номинальный ток In", "Электрооборудование постоянного тока", "Номинальный постоянный ток In");
    public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; } = new ExchangePropertyDescription<Voltage>("7eeb0cba-5f85-47a2-a5b9-ca76a8474c94", "Номинальное рабочее напряжение Un", "Электрооборудование постоянного тока", "Номинальное рабочее напряжение постоянного тока Un");

    protected override string FamilyName => "Каталог. Электрооборудование постоянного тока";

    public КаталогЭлектрооборудованиеПостоянногоТокаDefinition()
    {
        Initialize();
    }
}
