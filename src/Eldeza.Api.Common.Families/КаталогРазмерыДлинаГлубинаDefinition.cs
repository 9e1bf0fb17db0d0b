/*
 * Defines a catalog family with one Length-typed property whose display name "Длина (глубина)"
 * covers both length and depth.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("22077bc9-1e14-47e4-8041-cbe23754c74d")]
public sealed class КаталогРазмерыДлинаГлубинаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Length> ДлинаГлубина { get; } = new ExchangePropertyDescription<Length>
    (
        "082da2a1-e7cc-49ea-91bf-8ec7c80804cc",
        "Длина (глубина)",
        "Размеры",
        ""
    );

    public КаталогРазмерыДлинаГлубинаDefinition()
    {
        // Runs after ДлинаГлубина has been assigned by its initializer.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Размеры. Длина (глубина)";
}
