/*
 * Defines a catalog family for height and width, two Length-typed properties in the "Размеры"
 * group with separate IDs.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("f691d3df-d4ca-42bf-a9b1-d99f8ee4beb6")]
public sealed class КаталогРазмерыВысотаХШиринаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Length> Высота { get; } = new ExchangePropertyDescription<Length>
    (
        "26150294-bee2-4859-afd0-e24edb2d823a",
        "Высота",
        "Размеры",
        ""
    );

    /// <summary>
    /// Length, depth, diameter and angle are declared in separate families that use the same
    /// "Размеры" group.
    /// </summary>
    public IExchangePropertyDescription<Length> Ширина { get; } = new ExchangePropertyDescription<Length>
    (
        "30c8deff-55ac-4e2d-933d-d5aebcf39c47",
        "Ширина",
        "Размеры",
        ""
    );

    public КаталогРазмерыВысотаХШиринаDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Размеры. Высота х Ширина";
}
