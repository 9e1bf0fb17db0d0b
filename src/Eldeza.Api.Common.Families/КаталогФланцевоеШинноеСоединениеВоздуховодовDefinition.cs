/*
 * Defines a catalog family for flange-or-шина joints of air ducts with two properties in the
 * "Механическое соединение" group. The joint type is an enum-like choice, and the flange/шина
 * height is a separate property.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("b2425ded-43ea-4480-a4fa-fa94e6f5d323")]
public sealed class КаталогФланцевоеШинноеСоединениеВоздуховодовDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<CustomEnumValue> ТипСоединения { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "a2b3fb0b-7ab5-4e57-b29a-767b2c42cc7a",
        "Тип соединения",
        "Механическое соединение",
        "",
        new List<String>
        {
            "Фланец",
            "Шина"
        }
    );

    /// <summary>
    /// Typed Distance rather than Length, unlike the dimension families. The type list above has
    /// just "Фланец" and "Шина".
    /// </summary>
    public IExchangePropertyDescription<Distance> ВысотаФланцаШины { get; } = new ExchangePropertyDescription<Distance>
    (
        "92b78771-152d-49f3-8545-cca743157411",
        "Высота фланца/шины",
        "Механическое соединение",
        ""
    );

    public КаталогФланцевоеШинноеСоединениеВоздуховодовDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Фланцевое/шинное соединение воздуховодов";
}
