/*
 * Defines a catalog family holding a single unsigned integer property for the number of lamps,
 * with an empty description text.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("5b9c6a24-945b-48cd-8749-29d816591295")]
public sealed class КаталогКоличествоЛампDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<uint> КоличествоЛамп { get; } = new ExchangePropertyDescription<uint>
    (
        "ba50f5a8-029a-49fc-817b-3596c16c2bea",
        "Количество ламп",
        "Параметры ламп",
        ""
    );

    public КаталогКоличествоЛампDefinition()
    {
        // Called once the property initializers have run, so КоличествоЛамп is already set.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Количество ламп";
}
