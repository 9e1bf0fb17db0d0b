/*
 * Defines a catalog family for sockets with one unsigned integer property for the number of socket
 * parts.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("40826b50-6fd2-4655-adac-b40be207508d")]
public sealed class КаталогРозеткаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<uint> КоличествоРозеточныхЧастей { get; } = new ExchangePropertyDescription<uint>
    (
        "6a84903b-853e-4fce-a38a-daf34c7f0f7f",
        "Количество розеточных частей",
        "Электроустановочное изделие",
        ""
    );

    public КаталогРозеткаDefinition()
    {
        // Runs in the constructor body, after the КоличествоРозеточныхЧастей initializer.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Розетка";
}
