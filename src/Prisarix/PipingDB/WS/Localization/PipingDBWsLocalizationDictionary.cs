/*
 * Declares localization keys for plumbing fixtures and their connection dimensions, each with a
 * Russian default text given by DefaultLocalizeValue. Other files in this set use these members as
 * the Text and Category arguments of DataType and SpecTable attributes. Values run contiguously
 * from 0 to 23.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.PipingDB.WS.Localization;

/// <summary>
/// The name passed to LocalizationEnum is the same as the enum's own name.
/// </summary>
[LocalizationEnum("PipingDBWsLocalizationDictionary")]
public enum PipingDBWsLocalizationDictionary : int
{
    [DefaultLocalizeValue("Ванна")]
    Ванна = 0,

    [DefaultLocalizeValue("Сантехническое оборудование")]
    СантехническоеОборудование = 1,

    /// <summary>
    /// The escaped backslash puts a single backslash between the two words of the default text.
    /// </summary>
    [DefaultLocalizeValue("Устройства\\Приборы")]
    Устройства_Приборы = 2,

    [DefaultLocalizeValue("Биде")]
    Биде = 3,

    [DefaultLocalizeValue("Спускная воронка")]
    СпускнаяВоронка = 4,

    [DefaultLocalizeValue("Питьевой фонтанчик")]
    ПитьевойФонтанчик = 5,

    [DefaultLocalizeValue("Чаша напольная")]
    ЧашаНапольная = 6,

    [DefaultLocalizeValue("Трап")]
    Трап = 7,

    /// <summary>
    /// Members 4 and 8 use the same two words in swapped order, yet each keeps its own key.
    /// </summary>
    [DefaultLocalizeValue("Воронка спускная")]
    ВоронкаСпускная = 8,

    [DefaultLocalizeValue("Подогреватель")]
    Подогреватель = 9,

    [DefaultLocalizeValue("Водоразборный кран")]
    ВодоразборныйКран = 10,

    [DefaultLocalizeValue("Смеситель")]
    Смеситель = 11,

    [DefaultLocalizeValue("Унитаз")]
    Унитаз = 12,

    [DefaultLocalizeValue("Душевая сетка")]
    ДушеваяСетка = 13,

    [DefaultLocalizeValue("Душевой поддон")]
    ДушевойПоддон = 14,

    [DefaultLocalizeValue("Мойка")]
    Мойка = 15,

    [DefaultLocalizeValue("Вертикальное межосевое расстояние")]
    ВертикальноеМежосевоеРасстояние = 16,

    /// <summary>
    /// The escaped quotes and the trailing space are part of the default text. The member name has
    /// underscores where the quotes are.
    /// </summary>
    [DefaultLocalizeValue("Межосевое расстояние подключения \" по вертикали\" ")]
    МежосевоеРасстояниеПодключения_поВертикали_ = 17,

    [DefaultLocalizeValue("Писсуар")]
    Писсуар = 18,

    [DefaultLocalizeValue("Раковина")]
    Раковина = 19,

    [DefaultLocalizeValue("Умывальник")]
    Умывальник = 20,

    [DefaultLocalizeValue("Поливочный кран")]
    ПоливочныйКран = 21,

    [DefaultLocalizeValue("Посудомоечная машина")]
    ПосудомоечнаяМашина = 22,

    [DefaultLocalizeValue("Стиральная машина")]
    СтиральнаяМашина = 23,
}
