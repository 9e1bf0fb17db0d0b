/*
 * Catalog family for lamp bases: one enumerated property whose allowed entries come from a fixed
 * list. The constructor calls Initialize after that list has been built by the initializer.
 */
using Eldeza.Api.Model;

using System.Collections.Generic;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("fe812344-dfc3-4e86-866a-e62d81253f3e")]
public sealed class КаталогЦокольЛампыDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Allowed entries are literal strings, so decimal forms keep a comma, as in G8,5 and GU5,3. A
    /// new base type means adding its exact text here. The list ends with the '-' entry, like most
    /// other enumerated lists in these families.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> ТипЦоколяЛамп { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("c8d9de29-7d26-4110-a757-abfc2479b478", "Тип цоколя ламп", "Свойства ламп",  "", rangeValidValues: new List<string> {"G13","E27","E40","E14","G4","G5","G8,5","G9","G12","G23","G53","2G7","2G10","2G11","2G13","2GX13","G10q","G24d-1","G24d-2","G24d-3","GX24d-1","GX24d-2","GX24d-3","GX24d-4","GX24d-5","G24q-1","G24q-2","G24q-3","GX24q-1","GX24q-2","GX24q-3","GX24q-4","GX24q-5","Gx16d","GU4","GU5,3","GU10","GZ10","GY4","GY6_35","S14d","S14s","S15","S15s","S19s","B15d","B22d","B22d-3","Fa6","Fa8","Fc2","BA15d","BY22d","R7s","R17d","RX7s","RX7s-24","PG12-3","W4,3","PGJ5","-"});

    protected override string FamilyName => "Каталог. Цоколь лампы";

    public КаталогЦокольЛампыDefinition()
    {
        Initialize();
    }
}
