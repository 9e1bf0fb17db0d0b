/*
 * Defines a catalog family that ties an item to the equipment specification document. One
 * enum-like property picks the section of that document. One string property holds the text used
 * in its "Наименование и техническая характеристика" column, as the description string states.
 * Both are in the "Спецификация" group and are built before the constructor calls Initialize.
 */
using Eldeza.Api.Model;

using System;
using System.Collections.Generic;

using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("3a065325-08ff-4f7c-9c82-cacd8a8530c6")]
public sealed class КаталогСпецификацияDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The list holds sixteen section names and, unlike most enum lists here, has no "-" entry. The
    /// description text escapes its inner quotes with backslashes.
    /// </summary>
    public IExchangePropertyDescription<CustomEnumValue> РазделВСпецификации { get; } = new ExchangePropertyDescription<CustomEnumValue>
    (
        "098c0302-e396-45d2-85fc-acdaaeaf3d36",
        "Раздел в спецификации",
        "Спецификация",
        "Раздел в документе \"Спецификация оборудования, изделий и материалов\"",
        new List<String>
        {
            "Оборудование",
            "Оборудование вентиляционное и кондиционирования",
            "Отопительное оборудование",
            "Электрооборудование",
            "Осветительное оборудование",
            "Электроустановочные изделия",
            "Санитарные приборы",
            "Трубопроводная арматура",
            "Другие элементы систем",
            "Закладные конструкции",
            "Кабельно-проводниковые изделия",
            "Кабеленесущие конструкции",
            "Трубопроводы",
            "Воздуховоды",
            "Конструкции теплоизоляционные",
            "Материалы",
        }
    );

    public IExchangePropertyDescription<String> ОписаниеВСпецификации { get; } = new ExchangePropertyDescription<String>
    (
        "cf179ad8-73b6-4374-aaf8-0fb2ef58428b",
        "Описание в спецификации",
        "Спецификация",
        "Значение этого свойства используется в графе \"Наименование и техническая характеристика\" документа \"Спецификация оборудования, изделий и материалов\""
    );

    public КаталогСпецификацияDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Каталог. Спецификация";
}
