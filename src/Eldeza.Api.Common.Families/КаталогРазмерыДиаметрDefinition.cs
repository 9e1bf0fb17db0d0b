/*
 * Defines a catalog family with one Length-typed diameter property in the "Размеры" group.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("e2ecd305-ba31-44af-ab76-3732df83a8f0")]
public sealed class КаталогРазмерыДиаметрDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Length> Диаметр { get; } = new ExchangePropertyDescription<Length>
    (
        "894e52b0-5eb8-4948-b032-d0b62b7f1e24",
        "Диаметр",
        "Размеры",
        ""
    );

    public КаталогРазмерыДиаметрDefinition()
    {
        // Runs in the constructor body, after the Диаметр initializer has assigned its
        // description.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Размеры. Диаметр";
}
