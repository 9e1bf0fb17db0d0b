/*
 * Defines a catalog family with one enum-like property for the IK degree of protection. It is
 * grouped under "Исполнение" and cites GOST IEC 62262-2015 in its description.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("f0560e3e-cf02-497a-a2f4-af10a3be34e3")]
public sealed class КаталогСтепеньЗащитыIkDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Entries run from "IK00" to "IK10" with two-digit numbers, so their text order matches their
    /// numeric order. The last entry is "-".
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> СтепеньЗащитыIk { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "6fb524cb-f8a0-4ebb-8687-c1cc35d8401a",
        "Степень защиты IK",
        "Исполнение",
        "Степень защиты от внешнего механического воздействия, обеспечиваемая оболочкой, согласно ГОСТ IEC 62262-2015",
        new List<String>
        {
            "IK00",
            "IK01",
            "IK02",
            "IK03",
            "IK04",
            "IK05",
            "IK06",
            "IK07",
            "IK08",
            "IK09",
            "IK10",
            "-",
        }
    );

    public КаталогСтепеньЗащитыIkDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Степень защиты IK";
}
