/*
 * Defines a catalog family with one angle property in the "Размеры" group.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("7921ea47-53e9-49d4-87ee-015b04911958")]
public sealed class КаталогРазмерыУголDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Typed PrincipalAngle, unlike the Length-typed dimensions of the other size families.
    /// </summary>
    public IExchangePropertyDescription<PrincipalAngle> Угол { get; } = new ExchangePropertyDescription<PrincipalAngle>
    (
        "ab08a6cc-5460-4616-aa87-7b29c0e7aecd",
        "Угол",
        "Размеры",
        ""
    );

    public КаталогРазмерыУголDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Размеры. Угол";
}
