/*
 * Defines a catalog family with one enum-like property for the IP degree of protection. It is
 * grouped under "Исполнение" and cites GOST 14254-2015 in its description.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("d93c057b-9545-4d4f-9d24-d846d524a48c")]
public sealed class КаталогСтепеньЗащитыIpDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Entries are grouped by first digit, each group ending with its X form, for example "IP40" to
    /// "IP44" and then "IP4X". The "IPX" codes follow, ending with "IPXX", and "-" closes the list.
    /// Not every digit pair appears, for example "IP51", so such a code has no entry.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> СтепеньЗащитыIp { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "ec90ef4d-6f5f-49b2-8fe8-f3ad55a2ce9e",
        "Степень защиты IP",
        "Исполнение",
        "Степень защиты от проникновения воды и твкрдых предметов, обеспечиваемая оболочкой, согласно ГОСТ 14254-2015",
        new List<String>
        {
            "IP00",
            "IP10",
            "IP11",
            "IP12",
            "IP1X",
            "IP20",
            "IP21",
            "IP22",
            "IP23",
            "IP2X",
            "IP30",
            "IP31",
            "IP32",
            "IP33",
            "IP34",
            "IP3X",
            "IP40",
            "IP41",
            "IP42",
            "IP43",
            "IP44",
            "IP4X",
            "IP50",
            "IP54",
            "IP55",
            "IP5X",
            "IP60",
            "IP65",
            "IP66",
            "IP67",
            "IP68",
            "IP6X",
            "IPX0",
            "IPX1",
            "IPX2",
            "IPX3",
            "IPX4",
            "IPX5",
            "IPX6",
            "IPX7",
            "IPX8",
            "IPXX",
            "-",
        }
    );

    public КаталогСтепеньЗащитыIpDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Степень защиты IP";
}
