/*
 * Defines a catalog family with one Area-typed property for the largest cross-section of a
 * conductor that can be connected. It is grouped under "Дополнительные свойства" and has an empty
 * description.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("18e35e06-a969-41ce-a31c-21a3affc689d")]
public sealed class КаталогМаксимальноеСечениеПроводникаDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Area> МаксимальноеСечениеПодключаемогоПроводника { get; } = new ExchangePropertyDescription<Area>
    (
        "95a80c81-99bf-4396-9c82-b918387000a4",
        "Максимальное сечение подключаемого проводника",
        "Дополнительные свойства",
        ""
    );

    public КаталогМаксимальноеСечениеПроводникаDefinition()
    {
        // Called after the initializer above has assigned the Area description.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Максимальное сечение проводника";
}
