/*
 * Defines a catalog family with one enum-like property for the part of a раструб joint, grouped
 * under "Механическое соединение".
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("e0df02df-3501-4a5b-a31b-c5245fde8d75")]
public sealed class КаталогРаструбноеСоединениеDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The list has only two entries, "Труба" and "Раструб", and no "-" entry like several other
    /// lists here.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> ЧастьРаструбногоСоединения { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "364146e3-4e63-4c47-9b4c-dee784387295",
        "Часть раструбного соединения",
        "Механическое соединение",
        "",
        new List<String>
        {
            "Труба",
            "Раструб"
        }
    );

    public КаталогРаструбноеСоединениеDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Раструбное соединение";
}
