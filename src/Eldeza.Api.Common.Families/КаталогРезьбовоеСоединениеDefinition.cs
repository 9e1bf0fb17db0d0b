/*
 * Defines a catalog family for threaded joints with two properties in the "Механическое
 * соединение" group. One is a string thread designation, and the other is an enum-like choice of
 * the surface that carries the thread.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("87240998-0b46-4dc1-953c-3e943ea6d04d")]
public sealed class КаталогРезьбовоеСоединениеDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// String-typed, so any designation text fits, while the surface property below is limited to a
    /// list.
    /// </summary>
    public IExchangePropertyDescription<String> ОбозначениеРезьбы { get; } = new ExchangePropertyDescription<String>
    (
        "22827b9c-937e-4fd0-b848-25e64be87abf",
        "Обозначение резьбы",
        "Механическое соединение",
        ""
    );

    /// <summary>
    /// Two entries: outer and inner.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> ПоверхностьРасположенияРезьбы { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "bf59ce26-4637-4e5e-94c5-302ca7c0b6ee",
        "Поверхность расположения резьбы",
        "Механическое соединение",
        "",
        new List<String>
        {
            "Наружная",
            "Внутренняя",
        }
    );

    public КаталогРезьбовоеСоединениеDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Резьбовое соединение";
}
