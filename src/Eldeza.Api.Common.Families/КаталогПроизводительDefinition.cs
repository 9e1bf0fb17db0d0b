/*
 * Defines a catalog family that describes an item's manufacturer through three properties in the
 * "Производитель" group. The manufacturer name and article number are strings, and the link to a
 * description page is a UrlString. Initializers build all three before the constructor calls
 * Initialize.
 */
using Eldeza.Api.Model;

using System;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("4b6e2d63-f271-4c68-b62f-86ad14ac4021")]
public sealed class КаталогПроизводительDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<String> Производитель { get; } = new ExchangePropertyDescription<String>
    (
        "ba5ef6fe-aedf-42a1-aaf6-fa91cd8719f0",
        "Производитель",
        "Производитель",
        ""
    );

    public IExchangePropertyDescription<String> АртикулПроизводителя { get; } = new ExchangePropertyDescription<String>
    (
        "2dad7291-42ac-47f3-8e01-b59472773bcf",
        "Артикул производителя",
        "Производитель",
        ""
    );

    /// <summary>
    /// Typed UrlString rather than String, so the link is held in its own value type instead of
    /// plain text.
    /// </summary>
    public IExchangePropertyDescription<UrlString> WebСсылкаНаСтраницуСОписанием { get; } = new ExchangePropertyDescription<UrlString>
    (
        "7d806915-28b5-4b1b-939c-81dccd191a59",
        "Web-ссылка на страницу с описанием",
        "Производитель",
        "Web-ссылка на страницу сайта производителя с описанием изделия"
    );

    public КаталогПроизводительDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Производитель";
}
