/*
 * Defines a catalog family with one string property for the КСИ code, grouped under
 * "Классификация".
 */
using Eldeza.Api.Model;

using System;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("9be0628c-bab2-42cb-94da-46cb60f64965")]
public sealed class КаталогКсиКлассификаторСтроительнойИнформацииDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Typed as String rather than an enum, so no list of allowed codes is passed and the value
    /// type itself puts no limit on the text.
    /// </summary>
    public IExchangePropertyDescription<String> КодКси { get; } = new ExchangePropertyDescription<String>
    (
        "51339a32-5b0a-418c-9177-544c4abb309a",
        "Код КСИ",
        "Классификация",
        "Код изделия согласно КСИ (классификатор строительной информации)"
    );

    public КаталогКсиКлассификаторСтроительнойИнформацииDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. КСИ (классификатор строительной информации)";
}
