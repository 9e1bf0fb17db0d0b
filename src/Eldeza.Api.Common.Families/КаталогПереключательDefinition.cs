/*
 * Defines a catalog family for switches with one unsigned integer property for the number of
 * switch keys.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("4a80cd79-889d-458d-b286-3d14ab8fd31a")]
public sealed class КаталогПереключательDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Grouped under "Электроустановочное изделие", the same group as the socket-part count of the
    /// Розетка family.
    /// </summary>
    public IExchangePropertyDescription<uint> КоличествоКлавишПереключателя { get; } = new ExchangePropertyDescription<uint>
    (
        "608703af-3476-4864-9e38-85b89ae16c79",
        "Количество клавиш переключателя",
        "Электроустановочное изделие",
        ""
    );

    public КаталогПереключательDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Переключатель";
}
