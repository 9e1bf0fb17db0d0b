/*
 * Defines a catalog family whose single property holds a list of equipment types for a
 * specification, grouped under "Свойства спецификации".
 */
using Eldeza.Api.Model;

using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("5165f611-e665-4267-9452-4bddb715a7c3")]
public sealed class КаталогПорядокТиповОборудованияВСпецификацииDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The value is an IReadOnlyList of CustomEnumValue, so one property carries a sequence. Unlike
    /// the other enum-like descriptions, no list of allowed strings is passed here.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<CustomEnumValue>> ТипыОборудования { get; } = new ExchangePropertyDescription<IReadOnlyList<CustomEnumValue>>
    (
        "c41d9977-15fb-48c2-96aa-d063c0bd0277",
        "Типы оборудования",
        "Свойства спецификации",
        ""
    );

    public КаталогПорядокТиповОборудованияВСпецификацииDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Порядок типов оборудования в спецификации";
}
