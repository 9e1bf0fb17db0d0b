/*
 * Defines one catalog family whose single enumeration property records how an electrical
 * installation product is mounted. The family is tied to a fixed GUID, and the constructor calls
 * Initialize after the property is created.
 */
using Eldeza.Api.Model;

using System.Collections.Generic;

namespace Eldeza.Api.Common.Families;

/// <summary>
/// The installation method is a closed choice: concealed, surface-mounted or "-" for "not
/// specified".
/// </summary>
[FamilyDefinitionId("a5273313-baed-4653-8857-f152a4944152")]
public sealed class КаталогЭлектроустановочноеИзделиеDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> СпособУстановки { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("a182f734-67ab-4a15-ad3a-42c35b8182e9", "Способ установки", "Электроустановочное изделие", "", rangeValidValues: new List<string> {"Скрытый", "Открытый", "-"});

    protected override string FamilyName => "Каталог. Электроустановочное изделие";

    public КаталогЭлектроустановочноеИзделиеDefinition()
    {
        // Property initializers run before the constructor body, so СпособУстановки already exists
        // when Initialize is called.
        Initialize();
    }
}
