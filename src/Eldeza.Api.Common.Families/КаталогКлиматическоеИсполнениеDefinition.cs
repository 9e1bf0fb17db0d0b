/*
 * Defines a catalog family with two enum-like properties, climate version and placement category.
 * Both are grouped under "Исполнение", and both description texts cite GOST 15150-69. Property
 * initializers build the descriptions, so they exist before the constructor body calls the base
 * Initialize.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("f5d2398c-a5a1-42f5-ada9-8898fc993a70")]
public sealed class КаталогКлиматическоеИсполнениеDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Entries are plain strings passed in the order written, and, like the placement list below,
    /// this list ends with a "-" entry.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> КлиматическоеИсполнение { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "40caf8b9-57e1-483e-afbd-8b590632bb4e",
        "Климатическое исполнение",
        "Исполнение",
        "Климатическое исполнение изделия в соответствии с ГОСТ 15150-69",
        new List<String>
        {
            "У",
            "УХЛ",
            "ХЛ",
            "ТВ",
            "ТС",
            "УТ",
            "Т",
            "О",
            "М",
            "ТМ",
            "ОМ",
            "В",
            "-",
        }
    );

    public IExchangePropertyDescription<CustomEnumValue> КатегорияРазмещения { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "f57a0692-c1c8-40ed-b5f5-88af75e1101c",
        "Категория размещения",
        "Исполнение",
        "Категория размещения изделия в соответствии с ГОСТ 15150-69",
        new List<String>
        {
            "1",
            "1.1",
            "2",
            "2.1",
            "3",
            "3.1",
            "4",
            "4.1",
            "4.2",
            "5",
            "5.1",
            "-",
        }
    );

    public КаталогКлиматическоеИсполнениеDefinition()
    {
        // Runs after every property initializer above has assigned its description.
        Initialize();
    }

    protected override string FamilyName => "Каталог. Климатическое исполнение";
}
