/*
 * Defines a catalog family for flanged joints of metal pipes with three enum-like properties in
 * the "Механическое соединение" group: nominal diameter, nominal pressure and sealing-surface
 * version. Each is a get-only property built by its initializer, so every instance gets its own
 * three description objects before the constructor body calls Initialize.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("d1a9a2d9-7593-4bbe-98b3-edc1735f7451")]
public sealed class КаталогФланцевоеСоединениеМеталлическихТрубDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Diameters are strings ascending from "10" to "4000". They start in steps of 5 and move in
    /// steps of 200 above "1000".
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> УсловныйДиаметр { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "e9b7a22c-dd38-42c3-926f-a068eb12240a",
        "Условный диаметр",
        "Механическое соединение",
        "",
        new List<String>
        {
            "10",
            "15",
            "20",
            "25",
            "32",
            "40",
            "50",
            "65",
            "80",
            "100",
            "125",
            "150",
            "200",
            "250",
            "300",
            "350",
            "400",
            "450",
            "500",
            "600",
            "700",
            "800",
            "900",
            "1000",
            "1200",
            "1400",
            "1600",
            "1800",
            "2000",
            "2200",
            "2400",
            "2600",
            "2800",
            "3000",
            "3200",
            "3400",
            "3600",
            "3800",
            "4000",
        }
    );

    /// <summary>
    /// Pressures ascend from "1" to "250". "2,5" writes its decimal with a comma, so the entries
    /// are text rather than numeric values.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> НоминальноеДавление { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "13586258-e738-4b4b-8bc6-4878feb26bc2",
        "Номинальное давление",
        "Механическое соединение",
        "",
        new List<String>
        {
            "1",
            "2,5",
            "6",
            "10",
            "16",
            "25",
            "40",
            "63",
            "100",
            "160",
            "200",
            "250",
        }
    );

    /// <summary>
    /// The letters are not in alphabetical order (L follows C, M follows D), and the list ends with
    /// "-". Sorting the list would change the order in which entries are passed.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> ИсполнениеУплотнительныхПоверхностей { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "453022ad-97b3-4ff4-b71f-d427988b4e9d",
        "Исполнение уплотнительных поверхностей",
        "Механическое соединение",
        "",
        new List<String>
        {
            "A",
            "B",
            "C",
            "L",
            "D",
            "M",
            "E",
            "F",
            "J",
            "K",
            "-",
        }
    );

    public КаталогФланцевоеСоединениеМеталлическихТрубDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Фланцевое соединение металлических труб";
}
