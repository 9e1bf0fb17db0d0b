/*
 * Defines a catalog family for flanged joints of plastic pipes, with nominal diameter and nominal
 * pressure as enum-like properties in the "Механическое соединение" group. Its property names
 * match those of the metal-pipe family, but the IDs and allowed entries differ, and it has no
 * sealing-surface property.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("782a3235-8a6f-48c8-8836-d7dde4630087")]
public sealed class КаталогФланцевоеСоединениеПластиковыхТрубDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Diameters ascend from "20" to "1600" and include close pairs such as "63" and "65" or "75"
    /// and "80". There is no "-" entry.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> УсловныйДиаметр { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "ccd8f988-0404-4173-9b44-e543e83f0b7b",
        "Условный диаметр",
        "Механическое соединение",
        "",
        new List<String>
        {
            "20",
            "25",
            "32",
            "40",
            "50",
            "63",
            "65",
            "75",
            "80",
            "90",
            "110",
            "125",
            "140",
            "160",
            "200",
            "225",
            "250",
            "280",
            "315",
            "355",
            "400",
            "450",
            "500",
            "560",
            "630",
            "710",
            "800",
            "900",
            "1000",
            "1200",
            "1400",
            "1600",
        }
    );

    /// <summary>
    /// Pressures ascend from "3,2" to "25", with comma decimals such as "6,3" and "12,5".
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> НоминальноеДавление { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "197bae96-3013-40ce-8b39-d6aebeb0a886",
        "Номинальное давление",
        "Механическое соединение",
        "",
        new List<String>
        {
            "3,2",
            "4",
            "5",
            "6,3",
            "7,5",
            "8",
            "9,5",
            "10",
            "12,5",
            "16",
            "20",
            "25",
        }
    );

    public КаталогФланцевоеСоединениеПластиковыхТрубDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Фланцевое соединение пластиковых труб";
}
