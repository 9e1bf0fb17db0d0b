/*
 * Defines a catalog family with one enum-like property for the method of a butt joint, grouped
 * under "Механическое соединение".
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("20f99892-6cba-423b-9d0d-c6f0e846ce25")]
public sealed class КаталогСтыковоеСоединениеDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Four entries: welding, soldering, assembled joint and "Другой", which stands where other
    /// lists put a "-" entry.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> СпособСтыковогоСоединения { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "7704bf4a-3b19-4a50-abce-f793966cc716",
        "Способ стыкового соединения",
        "Механическое соединение",
        "",
        new List<String>
        {
            "Сварка",
            "Пайка",
            "Сборное соединение",
            "Другой",
        }
    );

    public КаталогСтыковоеСоединениеDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Стыковое соединение ";
}
