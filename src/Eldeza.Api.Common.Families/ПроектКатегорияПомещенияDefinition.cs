/*
 * Project family for room categories: fire and explosion hazard category, room temperature,
 * electric-shock hazard category, and aggressive-environment category. Two properties are single
 * enumerated values with fixed lists, one is a temperature quantity, and one holds a list of
 * enumerated values. The long notes carry the category definitions as text, with lines separated
 * by carriage-return and line-feed pairs.
 */
using Eldeza.Api.Model;

using Prisarix.Common.ValueObjects.Common;

using System.Collections.Generic;

namespace Eldeza.Api.Common.Families;

[FamilyDefinitionId("a251ce97-519b-492e-b96e-2cd8d0417bcc")]
public sealed class ПроектКатегорияПомещенияDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The note quotes the categories of SP 12.13130.2009: А, Б, В1–В4, Г and Д. The allowed list
    /// holds those eight codes plus 'Не категоризируется', and unlike the other lists here it has
    /// no '-' entry.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> КатегорияПомещенияПоВзрывопожарнойИПожарнойОпасности { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("54d28199-25cd-454b-8618-3b5e67c04bae", "Категория помещения по взрывопожарной и пожарной опасности", "Категория помещения", "Категории помещений по взрывопожарной и пожарной опасности согласно СП 12.13130.2009\r\nА - повышенная взрывопожароопасность\r\nБ - взрывопожароопасность\r\nВ1-В4 - пожароопасность\r\nГ - умеренная пожароопасность\r\nД - пониженная пожароопасность", rangeValidValues: new List<string> {"Не категоризируется", "А", "Б", "В1", "В2", "В3", "В4", "Г", "Д"});
    /// <summary>
    /// Room temperature has no note and no allowed list; only the Temperature value type shapes it.
    /// </summary>
    public IExchangePropertyDescription<Temperature> ТемператураВПомещении { get; } = new ExchangePropertyDescription<Temperature>("0181a4e4-0b39-4797-9e37-54561d3c25fd", "Температура в помещении", "Категория помещения");
    /// <summary>
    /// The three main allowed values follow the three room classes of PUE clause 1.1.13 quoted in
    /// the note. The note's fourth item, open outdoor installations, has no entry of its own,
    /// because that text places it in the most dangerous class. The entry '-' ends the list.
    /// </summary>
    public IExchangePropertyDescription<CommonValueObjects.CustomEnumValue> КатегорияПомещенияПоОпасностиПораженияЭлектрическимТоком { get; } = new ExchangePropertyDescription<CommonValueObjects.CustomEnumValue>("37e90018-6971-4d52-bb58-bbad295afc7c", "Категория помещения по опасности поражения электрическим током", "Категория помещения", "Категоризация помещений согласно ПУЭ7 п. 1.1.13\r\n1.1.13 В отношении опасности поражения людей электрическим током различаются:\r\n1) помещения без повышенной опасности, в которых отсутствуют условия, создающие повышенную или особую опасность (см. пп. 2 и 3);\r\n2) помещения с повышенной опасностью, характеризующиеся наличием одного из следующих условий, создающих повышенную опасность:\r\n— сырость или токопроводящая пыль (см. 1.1.8 и 1.1.11);\r\n— токопроводящие полы (металлические, земляные, железобетонные, кирпичные и т.п.);\r\n— высокая температура (см. 1.1.10);\r\n— возможность одновременного прикосновения человека к металлоконструкциям зданий, имеющим соединение с землей, технологическим аппаратам, механизмам и т.п., с одной стороны, и к металлическим корпусам электрооборудования (открытым проводящим частям) — с другой;\r\n3) особо опасные помещения, характеризующиеся наличием одного из следующих условий, создающих особую опасность:\r\n— особая сырость (см. 1.1.9);\r\n— химически активная или органическая среда (см. 1.1.12);\r\n— одновременно два или более условий повышенной опасности (см. 1.1.13, п. 2);\r\n4) территория открытых электроустановок в отношении опасности поражения людей электрическим током приравнивается к особо опасным помещениям", rangeValidValues: new List<string> {"Помещение без повышенной опасности", "Помещение с повышенной опасностью", "Особоопасное помещение", "-"});
    /// <summary>
    /// Typed as a read-only list, so a room can carry several environment categories at once. No
    /// rangeValidValues list is passed, so the allowed values are not fixed in this declaration.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<CommonValueObjects.CustomEnumValue>> КатегорияПомещенияПоАгрессивностиСреды { get; } = new ExchangePropertyDescription<IReadOnlyList<CommonValueObjects.CustomEnumValue>>("b8ec60ac-26a4-45de-a72d-ff74d833a635", "Категория помещения по агрессивности среды", "Категория помещения", "Категоризация помещений согласно ПУЭ7 п.п. 1.1.6-1.1.12");

    protected override string FamilyName => "Проект. Категория помещения";

    public ПроектКатегорияПомещенияDefinition()
    {
        Initialize();
    }
}
