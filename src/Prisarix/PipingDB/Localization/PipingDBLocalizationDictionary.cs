/*
 * Declares the localization keys for interface texts about pipes, fittings, valves, sprinklers,
 * insulation and related tables, as one enum. Each member carries its default Russian text in a
 * DefaultLocalizeValue attribute. The enum type is marked with LocalizationEnum, which receives
 * the type's own name through nameof, so the argument follows any rename of the type. Members have
 * no code; lookup, translation and formatting all happen outside this enum. The texts include
 * captions with units, short drawing symbols, ".xml" file names, path-like texts with backslashes,
 * and format strings with {0} or {1} placeholders that callers fill in.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.PipingDB.Localization
{
    /// <summary>
    /// Перечисление локализуемых элементов интерфейса.
    /// </summary>
    [LocalizationEnum(nameof(PipingDBLocalizationDictionary))]
    public enum PipingDBLocalizationDictionary
    {
        /// <summary>
        /// As the first member, this has the value 0, so an uninitialised field or
        /// default(PipingDBLocalizationDictionary) equals this key. No member has an explicit
        /// number, so every value follows declaration order. Inserting or removing a member shifts
        /// the numbers of all members after it, which matters wherever they are stored as integers.
        /// </summary>
        [DefaultLocalizeValue("Расчетные параметры счетчиков воды")] РасчетныеПараметрыСчетчиковВоды,
        /// <summary>
        /// Counting from 0 in declaration order gives this member the value 1 and ПожарныйКран the
        /// value 11. The captions in this group write their unit into the text, such as "м /
        /// (л*с)^2", so a translation has to carry the unit as well.
        /// </summary>
        [DefaultLocalizeValue("Гидравлическое сопротивление счетчика S, м / (л*с)^2")] ГидравлическоеСопротивлениеСчетчикаS_М__л_с__2,
        /// <summary>
        /// The superscript ³ is a single character inside the text, while entries such as
        /// Масса_Кг_м_3 write powers with a caret. An identifier can hold neither, so the member
        /// name ends in underscores instead.
        /// </summary>
        [DefaultLocalizeValue("Максимальный объем воды за сутки, м³")] МаксимальныйОбъемВодыЗаСутки_М_,
        [DefaultLocalizeValue("Порог чувствительности, м³/ч, не более")] ПорогЧувствительности_М__ч_НеБолее,
        [DefaultLocalizeValue("Максимальный расход воды, м³/ч")] МаксимальныйРасходВоды_М__ч,
        [DefaultLocalizeValue("Эксплуатационный расход воды, м³/ч")] ЭксплуатационныйРасходВоды_М__ч,
        [DefaultLocalizeValue("Кран Маевского")] КранМаевского,
        /// <summary>
        /// Three keys share the word Трехходовой: a combined "кран/клапан" caption and one key for
        /// each device alone. The slash in the first text is plain text, not an escape or a path
        /// separator, unlike the doubled backslashes further down.
        /// </summary>
        [DefaultLocalizeValue("Трехходовой кран/клапан")] ТрехходовойКранКлапан,
        [DefaultLocalizeValue("Трехходовой кран")] ТрехходовойКран,
        [DefaultLocalizeValue("Трехходовой клапан")] ТрехходовойКлапан,
        [DefaultLocalizeValue("Вертикальный пожарный кран")] ВертикальныйПожарныйКран,
        [DefaultLocalizeValue("Пожарный кран")] ПожарныйКран,
        // Условные обозначения на схемах трубопроводов сетей водоснабжения
        [DefaultLocalizeValue("ПК")] FireCookSymbol,
        /// <summary>
        /// The symbol members run from FireCookSymbol at value 12 to
        /// VibrationCompensatorFixtureSymbol at value 26. They are named in English, while their
        /// default texts are short Russian abbreviations of one to five letters. PumpSymbol is
        /// declared much later, so its value does not sit next to theirs.
        /// </summary>
        [DefaultLocalizeValue("СчВ")] WaterGaugeSymbol,
        [DefaultLocalizeValue("Зв")] GateSymbol,
        [DefaultLocalizeValue("Рз")] CleanoutSymbol,
        [DefaultLocalizeValue("Пч")] CleanoutEndSymbol,
        [DefaultLocalizeValue("РД")] HeadRegulatorSymbol,
        [DefaultLocalizeValue("Ф")] SumpSymbol,
        [DefaultLocalizeValue("Кн")] ValveSymbol,
        [DefaultLocalizeValue("Вн")] TapSymbol,
        [DefaultLocalizeValue("Мм")] ManometerSymbol,
        [DefaultLocalizeValue("Тм")] ThermometerSymbol,
        [DefaultLocalizeValue("Тмм")] ThermomanometerSymbol,
        [DefaultLocalizeValue("Пт")] BranchPipeSymbol,
        [DefaultLocalizeValue("УзАУП")] FireControllerFixtureSymbol,
        [DefaultLocalizeValue("Вкмп")] VibrationCompensatorFixtureSymbol,
        /// <summary>
        /// Спринклер, Ороситель, Оросители and Дренчер follow the symbols but hold full words.
        /// Ороситель and Оросители are separate singular and plural keys, so the caller picks the
        /// form; no plural rule is applied here.
        /// </summary>
        [DefaultLocalizeValue("Спринклер")] Спринклер,
        [DefaultLocalizeValue("Ороситель")] Ороситель,
        [DefaultLocalizeValue("Оросители")] Оросители,
        [DefaultLocalizeValue("Дренчер")] Дренчер,
        [DefaultLocalizeValue("Полотенцесушитель")] Полотенцесушитель,
        [DefaultLocalizeValue("Вертикальный полотенцесушитель")] ВертикальныйПолотенцесушитель,
        // Коэффициенты
        [DefaultLocalizeValue("Вид канализационной трубы")] ВидКанализационнойТрубы,
        [DefaultLocalizeValue("Коэффициент шероховатости")] КоэффициентШероховатости,
        [DefaultLocalizeValue("Коэффициент эквивалентной шероховатости")] КоэффициентЭквивалентнойШероховатости,
        /// <summary>
        /// The attribute and its member sit on two lines. C# attaches an attribute to the next
        /// declaration whatever the line break, so this text belongs to
        /// КоэффициентУчитывающийХарактерШероховатостиМатериалаТруб. The long Ws_ entries below are
        /// split the same way.
        /// </summary>
        [DefaultLocalizeValue("Коэффициент учитывающий характер шероховатости материала труб")]
        КоэффициентУчитывающийХарактерШероховатостиМатериалаТруб,
        [DefaultLocalizeValue("Тип трубы")] ТипТрубы,
        [DefaultLocalizeValue("Вид трубы")] ВидТрубы,
        [DefaultLocalizeValue("Вид водопроводной трубы")] ВидВодопроводнойТрубы,
        [DefaultLocalizeValue("Коэффициенты")] Коэффициенты,
        [DefaultLocalizeValue("Водопроводные")] Водопроводные,
        [DefaultLocalizeValue("Канализационные")] Канализационные,
        [DefaultLocalizeValue("Стальные")] Стальные,
        [DefaultLocalizeValue("Чугунные")] Чугунные,
        [DefaultLocalizeValue("Пластмассовые")] Пластмассовые,
        [DefaultLocalizeValue("Металлопластиковые")] Металлопластиковые,
        [DefaultLocalizeValue("Полимерные")] Полимерные,
        [DefaultLocalizeValue("Керамические")] Керамические,
        /// <summary>
        /// Parentheses in the text become underscores in the member name, because identifiers
        /// cannot hold them. The two concrete keys differ only in the bracketed method word.
        /// </summary>
        [DefaultLocalizeValue("Бетонные и железобетонные (виброгидропрессованные)")] БетонныеИЖелезобетонные_виброгидропрессованные_,
        [DefaultLocalizeValue("Бетонные и железобетонные (центрифугированные)")] БетонныеИЖелезобетонные_центрифугированные_,
        [DefaultLocalizeValue("Асбестоцементные")] Асбестоцементные,
        [DefaultLocalizeValue("Стеклянные")] Стеклянные,
        /// <summary>
        /// The Неновые keys pair with НовыеБезПокрытия and НовыеБитумное, which are declared much
        /// later. Each coating state is its own key with its own value, not a flag on one shared
        /// key.
        /// </summary>
        [DefaultLocalizeValue("Неновые без покрытия")] НеновыеБезПокрытия,
        [DefaultLocalizeValue("Неновые битумное")] НеновыеБитумное,
        [DefaultLocalizeValue("Пластмассовое")] Пластмассовое,
        [DefaultLocalizeValue("Полимерное")] Полимерное,
        /// <summary>
        /// Identifiers cannot hold hyphens, so "Цементно-песчаное" becomes Цементно_песчаное in the
        /// name, and the bracketed phrase becomes a span between underscores.
        /// </summary>
        [DefaultLocalizeValue("Цементно-песчаное (метод набрызга с последующим заглаживанием)")] Цементно_песчаное_методНабрызгаСПоследующимЗаглаживанием_,
        [DefaultLocalizeValue("Цементно-песчаное (метод центрифугирования)")] Цементно_песчаное_методЦентрифугирования_,
        /// <summary>
        /// These default texts are file names ending in ".xml". If a caller uses the text to find a
        /// file, a translated value will change the name it looks for.
        /// </summary>
        [DefaultLocalizeValue("Ws_Асбестоцементные.xml")] Ws_Асбестоцементные_xml,
        [DefaultLocalizeValue("Ws_Железобетонные виброгидропрессованные.xml")] Ws_ЖелезобетонныеВиброгидропрессованные_xml,
        [DefaultLocalizeValue("Ws_Железобетонные центрифугированные.xml")] Ws_ЖелезобетонныеЦентрифугированные_xml,
        /// <summary>
        /// The text keeps a space in "Не известен", while the member name joins the two words. The
        /// exact file text therefore cannot be rebuilt from the name alone.
        /// </summary>
        [DefaultLocalizeValue("Ws_Не известен.xml")] Ws_НеИзвестен_xml,
        [DefaultLocalizeValue("Ws_Неновые стальные и неновые чугунные без внутреннего защитного покрытия или с битумным защитным покрытием.xml")]
        Ws_НеновыеСтальныеИНеновыеЧугунныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml,
        [DefaultLocalizeValue("Ws_Новые стальные без внутреннего защитного покрытия или с битумным защитным покрытием.xml")]
        Ws_НовыеСтальныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml,
        [DefaultLocalizeValue("Ws_Новые чугунные без внутреннего защитного покрытия или с битумным защитным покрытием.xml")]
        Ws_НовыеЧугунныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml,
        [DefaultLocalizeValue("Ws_Пластмассовые.xml")] Ws_Пластмассовые_xml,
        /// <summary>
        /// This text abbreviates words that the member name spells out, such as "Стал. и чугун."
        /// and "внутр.". It also holds several full stops, and only the last one starts the ".xml"
        /// extension, which is what Path.GetExtension would return.
        /// </summary>
        [DefaultLocalizeValue("Ws_Стал. и чугун. с внутр. пластмассовым или полимерцементным покрытием. нанесенным методом центрифугирования.xml")]
        Ws_СтальныеИЧугунныеСВнутреннимПластмассовымИлиПолимерцементнымПокрытием_НанесеннымМетодомЦентрифугирования_xml,
        [DefaultLocalizeValue("Ws_Стал. и чугун. с внутр. цементно-песчаным покрытием. нанесенным методом центрифугирования.xml")]
        Ws_СтальныеИЧугунныеСВнутреннимЦементно_песчанымПокрытием_НанесеннымМетодомЦентрифугирования_xml,
        [DefaultLocalizeValue("Ws_Стал. и чугун. с внутр. цементно-песчаным покрытием. нанесенным методом набрызга с последующим заглаживанием.xml")]
        Ws_СтальныеИЧугунныеСВнутреннимЦементно_песчанымПокрытием_НанесеннымМетодомНабрызгаСПоследующимЗаглаживанием_xml,
        [DefaultLocalizeValue("Ws_Стеклянные.xml")] Ws_Стеклянные_xml,
        // Sw
        [DefaultLocalizeValue("Sw_Асбестоцементные.xml")] Sw_Асбестоцементные_xml,
        /// <summary>
        /// Together with Sw_Асбестоцементные_xml just above, six Sw_ file-name texts run to
        /// Sw_Чугунные_xml. Here concrete and reinforced concrete share one file, while the Ws_
        /// group splits them by manufacturing method.
        /// </summary>
        [DefaultLocalizeValue("Sw_Бетонные и железобетонные.xml")] Sw_БетонныеИЖелезобетонные_xml,
        [DefaultLocalizeValue("Sw_Керамические.xml")] Sw_Керамические_xml,
        [DefaultLocalizeValue("Sw_Полимерные.xml")] Sw_Полимерные_xml,
        [DefaultLocalizeValue("Sw_Стальные.xml")] Sw_Стальные_xml,
        [DefaultLocalizeValue("Sw_Чугунные.xml")] Sw_Чугунные_xml,
        [DefaultLocalizeValue("Значения коэффициентов сопротивления для водопроводных труб")]
        ЗначенияКоэффициентовСопротивленияДляВодопроводныхТруб,
        [DefaultLocalizeValue("Скорость, м/с")] Скорость,
        [DefaultLocalizeValue("Счетчик количества теплоты")] СчетчикКоличестваТеплоты,
        // Устройства
        [DefaultLocalizeValue("Устройства\\Оборудование")] Устройства_Оборудование,
        [DefaultLocalizeValue("Манометр")] Манометр,
        [DefaultLocalizeValue("Насос")] Насос,
        [DefaultLocalizeValue("Напор, м")] Напор_М,
        /// <summary>
        /// This text writes the unit as "м3/ч" with a plain digit, while
        /// МаксимальныйРасходВоды_М__ч above uses "м³/ч". They are separate texts, so translating
        /// one does not change the other.
        /// </summary>
        [DefaultLocalizeValue("Подача, м3/ч")] Подача_М3_ч,
        [DefaultLocalizeValue("Частота вращения, об/мин")] ЧастотаВращения_Об_мин,
        [DefaultLocalizeValue("Мощность электродвигателя, кВт")] МощностьЭлектродвигателя_КВт,
        [DefaultLocalizeValue("Максимальное рабочее давление, кПа")] МаксимальноеРабочееДавление_КПа,
        [DefaultLocalizeValue("Термоманометр")] Термоманометр,
        [DefaultLocalizeValue("Длина погружной части, мм")] ДлинаПогружнойЧасти_Мм,
        [DefaultLocalizeValue("Термометр")] Термометр,
        [DefaultLocalizeValue("Монтажная длина, мм")] МонтажнаяДлина_Мм,
        [DefaultLocalizeValue("Счетчик воды")] СчетчикВоды,
        /// <summary>
        /// Nominal-bore captions come in several close variants: this one, УсловныйПроход_Мм,
        /// ДиаметрУсловный_Мм and ДиаметрУсловногоПрохода_Мм. Each is its own key with its own
        /// text, so the key a caller uses decides which label appears.
        /// </summary>
        [DefaultLocalizeValue("Диаметр условного прохода счетчика, мм")] ДиаметрУсловногоПроходаСчетчика_Мм,
        [DefaultLocalizeValue("Патрубок")] Патрубок,

        /// <summary>
        /// ДеталиТрубопроводов and Устройства_ДеталиТрубопроводов share their last words but not
        /// their text. Only the second holds a backslash, so they are not interchangeable where a
        /// path-like text is expected.
        /// </summary>
        [DefaultLocalizeValue("Детали трубопроводов")] ДеталиТрубопроводов,
        [DefaultLocalizeValue("Устройства\\Детали трубопроводов")] Устройства_ДеталиТрубопроводов,
        [DefaultLocalizeValue("Условный проход, мм")] УсловныйПроход_Мм,
        [DefaultLocalizeValue("Наружный диаметр, мм")] НаружныйДиаметр_Мм,
        [DefaultLocalizeValue("Толщина стенки, мм")] ТолщинаСтенки_Мм,
        [DefaultLocalizeValue("Крестовина одноплоскостная")] КрестовинаОдноплоскостная,
        [DefaultLocalizeValue("Устройства\\Трубы\\Фитинги")] Устройства_Трубы_Фитинги,
        [DefaultLocalizeValue("Устройства\\Виды соединений")] Устройства_ВидыСоединений,
        [DefaultLocalizeValue("Устройства\\Компенсаторы")] Устройства_Компенсаторы,
        [DefaultLocalizeValue("Технические габариты")] ТехническиеГабариты,
        /// <summary>
        /// The main and branch diameter captions are numbered 1 and 2 in their texts, and
        /// ОтводДиаметр_мм is the unnumbered form. These member names use a lowercase "мм" where
        /// most others use "Мм"; this does not affect the text.
        /// </summary>
        [DefaultLocalizeValue("Магистраль диаметр 1, мм")] МагистральДиаметр1_мм,
        [DefaultLocalizeValue("Магистраль диаметр 2, мм")] МагистральДиаметр2_мм,
        [DefaultLocalizeValue("Отвод диаметр, мм")] ОтводДиаметр_мм,
        [DefaultLocalizeValue("Отвод диаметр 1, мм")] ОтводДиаметр1_мм,
        [DefaultLocalizeValue("Отвод диаметр 2, мм")] ОтводДиаметр2_мм,
        [DefaultLocalizeValue("Градус")] Градус,
        [DefaultLocalizeValue("Крестовина двухплоскостная")] КрестовинаДвухплоскостная,
        [DefaultLocalizeValue("Отвод")] Отвод,
        /// <summary>
        /// This key has the same default text as НаружныйДиаметр_Мм. The keys are still separate,
        /// so each one can be translated on its own.
        /// </summary>
        [DefaultLocalizeValue("Наружный диаметр, мм")] НаружнийДиаметр_Мм,
        [DefaultLocalizeValue("Строительная длина L, мм")] СтроительнаяДлинаL_Мм,
        [DefaultLocalizeValue("Тройник")] Тройник,
        [DefaultLocalizeValue("Бобышка")] Бобышка,
        /// <summary>
        /// The diameter captions that follow differ by one word: Номинальный, Внутренний or
        /// Внешний. ВнутреннийДиаметр_Мм has the same default text as ВнутреннийДиаметрМм in the
        /// last group, yet the two are separate keys.
        /// </summary>
        [DefaultLocalizeValue("Диаметр, мм")] Диаметр_Мм,
        [DefaultLocalizeValue("Номинальный диаметр, мм")] НоминальныйДиаметр_Мм,
        [DefaultLocalizeValue("Внутренний диаметр, мм")] ВнутреннийДиаметр_Мм,
        [DefaultLocalizeValue("Внешний диаметр, мм")] ВнешнийДиаметр_Мм,
        [DefaultLocalizeValue("Крепежная резьба, мм")] КрепежнаяРезьба_Мм,
        [DefaultLocalizeValue("Ревизия")] Ревизия,
        [DefaultLocalizeValue("Прочистка")] Прочистка,
        [DefaultLocalizeValue("Патрубок компенсационный")] ПатрубокКомпенсационный,
        // Фланцы
        [DefaultLocalizeValue("Фланец")] Фланец,
        [DefaultLocalizeValue("Диаметр условный, мм")] ДиаметрУсловный_Мм,
        [DefaultLocalizeValue("Диаметр по болтовым отверстиям, мм")] ДиаметрПоБолтовымОтверстиям_Мм,
        [DefaultLocalizeValue("Внутрений диаметр, мм")] ВнутренийДиаметр_Мм,
        [DefaultLocalizeValue("Толщина фланца, мм")] ТолщинаФланца_Мм,
        [DefaultLocalizeValue("Диаметр болтовых отверстий dxn, мм")] ДиаметрБолтовыхОтверстийDxn_Мм,
        /// <summary>
        /// The hyphen in "Кол-во" becomes an underscore in Кол_воОтверстий and Кол_во, because C#
        /// identifiers cannot hold a hyphen.
        /// </summary>
        [DefaultLocalizeValue("Кол-во отверстий")] Кол_воОтверстий,
        /// <summary>
        /// Pressure captions differ in units. This one uses кгс/см2; УсловноеДавлениеРу_МПа and the
        /// sprinkler pressures use МПа; МаксимальноеРабочееДавление_КПа uses кПа. The unit is part
        /// of the text, so a value shown under a label must be in that unit.
        /// </summary>
        [DefaultLocalizeValue("Условное давление, кгс/см2")] УсловноеДавление_Кгс_см2,
        [DefaultLocalizeValue("Заглушка")] Заглушка,
        // Переходы
        [DefaultLocalizeValue("Переход")] Переход,
        [DefaultLocalizeValue("Концентрический")] Концентрический,
        [DefaultLocalizeValue("Эксцентрический")] Эксцентрический,
        /// <summary>
        /// Reducer sizes come as a numbered pair, 1 and 2, each with a nominal diameter, an outer
        /// diameter and a wall thickness. In the text the digit follows the word with no space, as
        /// in "Условный диаметр1, мм".
        /// </summary>
        [DefaultLocalizeValue("Условный диаметр1, мм")] УсловныйДиаметр1_Мм,
        [DefaultLocalizeValue("Внешний диаметр1, мм")] ВнешнийДиаметр1_Мм,
        [DefaultLocalizeValue("Толщина стенки1, мм")] ТолщинаСтенки1_Мм,
        [DefaultLocalizeValue("Условный диаметр2, мм")] УсловныйДиаметр2_Мм,
        [DefaultLocalizeValue("Внешний диаметр2, мм")] ВнешнийДиаметр2_Мм,
        [DefaultLocalizeValue("Толщина стенки2, мм")] ТолщинаСтенки2_Мм,
        // Диафрагмы между фланцев
        [DefaultLocalizeValue("Тип конструкции")] ТипКонструкции,
        [DefaultLocalizeValue("Диафрагма")] Диафрагма,
        // Гильзы защитные
        [DefaultLocalizeValue("Гильза защитная")] ГильзаЗащитная,
        [DefaultLocalizeValue("Трубопровод")] Трубопровод,
        [DefaultLocalizeValue("Вертикальный трубопровод")] ВертикальныйТрубопровод,
        // Клапаны
        [DefaultLocalizeValue("Клапан воздухосбросный")] КлапанВоздухосбросный,
        [DefaultLocalizeValue("Арматура")] Арматура,
        [DefaultLocalizeValue("Вертикальная арматура")] ВертикальнаяАрматура,
        [DefaultLocalizeValue("Устройства\\Запорная арматура")] Устройства_ЗапорнаяАрматура,
        [DefaultLocalizeValue("Задвижка")] Задвижка,
        [DefaultLocalizeValue("Конденсатоотводчик")] Конденсатоотводчик,
        [DefaultLocalizeValue("Краны и Вентиля")] КраныИВентиля,
        [DefaultLocalizeValue("Тип крана")] ТипКрана,
        [DefaultLocalizeValue("Кол-во")] Кол_во,
        [DefaultLocalizeValue("Условное давление Ру, МПа")] УсловноеДавлениеРу_МПа,
        [DefaultLocalizeValue("Тип устройства")] ТипУстройства,
        /// <summary>
        /// The default text names a response temperature paired with the highest ambient air
        /// temperature. Each SprinklerTemperature label below carries that same pair in one string.
        /// </summary>
        [DefaultLocalizeValue("Температура срабатывания замка с максимальной температурой окружающего воздуха, °С")]
        ЦветСпринклераПоТемпературе,
        [DefaultLocalizeValue("Номинальное время срабатывания, не более, с")] ВремяСрабатыванияСпринклера,
        /// <summary>
        /// The unit in this text, "( дм^3 / (c*10*МПа^0.5) )", keeps spaces inside the parentheses
        /// and uses a decimal point, while ФакторК_LPM_to_bar05 writes its exponent as "0,5" with a
        /// comma. Each text is used as written, with no number formatting applied.
        /// </summary>
        [DefaultLocalizeValue("Коэффициент производительности ( дм^3 / (c*10*МПа^0.5) )")] КоэффициентПроизводительностиСпринклера,
        [DefaultLocalizeValue("Минимальное рабочее давление, МПа")] МинимальноеРабочееДавлениеМПа,
        [DefaultLocalizeValue("Максимальное рабочее давление, МПа")] МаксимальноеРабочееДавлениеМПа,

        /// <summary>
        /// Защищаемая площадь and ПлощадьЗоныОрошения are two separate area captions, and only this
        /// one states a unit, "м^2".
        /// </summary>
        [DefaultLocalizeValue("Защищаемая площадь, м^2")] ЗащищаемаяПлощадь,
        /// <summary>
        /// The two K-factor entries differ only in units: GPM/PSI and LPM/bar^0,5. Choose the one
        /// that matches how the value is stored.
        /// </summary>
        [DefaultLocalizeValue("К-фактор, GPM/PSI")] ФакторК_GPM_to_PSI,
        [DefaultLocalizeValue("К-фактор, LPM/bar^0,5")] ФакторК_LPM_to_bar05,
        [DefaultLocalizeValue("Рабочее давление Рраб, МПа")] РабочееДавлениеРраб_МПа,
        [DefaultLocalizeValue("Код оборудования, изделия, материала или наименование")] КодОборудования_Изделия_МатериалаИлиНаименование,
        [DefaultLocalizeValue("Регулятор давления")] РегуляторДавления,
        [DefaultLocalizeValue("Вентиль")] Вентиль,
        /// <summary>
        /// Шаровой, Пробковый, Трехходовой and Спускной are masculine adjectives with no noun.
        /// Трехходовой here is a single word and is distinct from ТрехходовойКран and
        /// ТрехходовойКлапан, which have the values 8 and 9.
        /// </summary>
        [DefaultLocalizeValue("Шаровой")] Шаровой,
        [DefaultLocalizeValue("Пробковый")] Пробковый,
        [DefaultLocalizeValue("Трехходовой")] Трехходовой,
        [DefaultLocalizeValue("Спускной")] Спускной,
        [DefaultLocalizeValue("Для спуска воздуха")] ДляСпускаВоздуха,
        [DefaultLocalizeValue("Клапан")] Клапан,
        [DefaultLocalizeValue("Устройства\\Комплектующие")] Устройства_Комплектующие,
        [DefaultLocalizeValue("Стандарт")] Стандарт,
        /// <summary>
        /// The trailing full stop of "шт." becomes the trailing underscore of Шт_.
        /// </summary>
        [DefaultLocalizeValue("шт.")] Шт_,
        // Труба
        [DefaultLocalizeValue("Изоляция")] Изоляция,
        [DefaultLocalizeValue("Трубы")] Трубы,
        [DefaultLocalizeValue("Устройства\\Трубы")] Устройства_Трубы,
        // Таблица труб
        [DefaultLocalizeValue("Таблицы\\Гидравлика")] Таблицы_Гидравлика,
        /// <summary>
        /// The unit "кг/м^3" uses a caret, unlike the "м³" of earlier captions. The member name
        /// turns the caret and slash into underscores, which gives Масса_Кг_м_3.
        /// </summary>
        [DefaultLocalizeValue("Масса, кг/м^3")] Масса_Кг_м_3,
        [DefaultLocalizeValue("Труба")] Труба,
        [DefaultLocalizeValue("Тип соединения")] ТипСоединения,
        [DefaultLocalizeValue("Материал")] Материал,
        [DefaultLocalizeValue("Внутреннее покрытие трубы")] ВнутреннееПокрытиеТрубы,
        [DefaultLocalizeValue("Под приварку")] ПодПриварку,
        /// <summary>
        /// НеЗадано, БезЭлемента, Неизвестен and НеИспользовать are four separate keys with
        /// different texts.
        /// </summary>
        [DefaultLocalizeValue("Не задано")] НеЗадано,
        [DefaultLocalizeValue("Без элемента")] БезЭлемента,
        [DefaultLocalizeValue("Соединительный элемент")] СоединительныйЭлемент,
        [DefaultLocalizeValue("Соединительные элементы")] СоединительныеЭлементы,
        // Конвертирование БД
        [DefaultLocalizeValue("Конвертирование БД: Трубы")] КонвертированиеБД_Трубы,
        [DefaultLocalizeValue("Элемент трубы")] ЭлементТрубы,
        // Виды труб
        [DefaultLocalizeValue("Медные")] Медные,
        [DefaultLocalizeValue("Водогазопроводные (ГОСТ 3262-75*)")] Водогазопроводные,
        [DefaultLocalizeValue("Электросварные прямошовные (ГОСТ 10704-91*)")] ЭлектросварныеПрямошовные,
        [DefaultLocalizeValue("Коэффициент местного сопротивления")] КоэффициентМестногоСопротивления,
        [DefaultLocalizeValue("Ду")] Ду,
        [DefaultLocalizeValue("Диаграмма параметров")] ДиаграммаПараметров,
        /// <summary>
        /// These two captions differ only in the Latin letter N or P, which appears unchanged in
        /// both the text and the member name.
        /// </summary>
        [DefaultLocalizeValue("Показатель N для определения теплового потока")] ПоказательNДляОпределенияТепловогоПотока,
        [DefaultLocalizeValue("Показатель P для определения теплового потока")] ПоказательPДляОпределенияТепловогоПотока,
        [DefaultLocalizeValue("Таблица потерь давления и скоростей")] ТаблицыПотерьДавленияИСкоростей,
        [DefaultLocalizeValue("Удельные гидравлические характеристики трубопроводов")] УдельныеГидравлическиеХарактеристикиТрубопроводов,
        [DefaultLocalizeValue("Таблица удельных гидравлических характеристик трубопроводов")] ТаблицаУдельныхГидравлическихХарактеристик,
        [DefaultLocalizeValue("Таблица коэффициентов местных сопротивлений")] ТаблицыКоэффициентовМестныхСопротивлений,
        [DefaultLocalizeValue("Неизвестен")] Неизвестен,
        /// <summary>
        /// The degree sign in "Отвод 90°" is left out of the member name, which gives Отвод90 and
        /// Отвод45.
        /// </summary>
        [DefaultLocalizeValue("Отвод 90°")] Отвод90,
        [DefaultLocalizeValue("Отвод 45°")] Отвод45,
        /// <summary>
        /// Each fitting text from here to Сужение is its own key: four flow cases for a tee, two
        /// for a cross, then expansion and narrowing.
        /// </summary>
        [DefaultLocalizeValue("Тройник проходной")] ТройникПроходной,
        [DefaultLocalizeValue("Тройник на ответвление")] ТройникНаОтветвление,
        [DefaultLocalizeValue("Тройник на слияние")] ТройникНаСлияние,
        [DefaultLocalizeValue("Тройник на разделение потока")] ТройникНаРазделениеПотока,
        [DefaultLocalizeValue("Крестовина на проход")] КрестовинаНаПроход,
        [DefaultLocalizeValue("Крестовина на ответвление")] КрестовинаНаОтветвление,
        [DefaultLocalizeValue("Расширение")] Расширение,
        [DefaultLocalizeValue("Сужение")] Сужение,
        [DefaultLocalizeValue("Температура воды, °С")] ТемператураВоды,
        [DefaultLocalizeValue("Количество проходящей воды, кг/ч")] КоличествоПроходящейВодыКгЧ,
        [DefaultLocalizeValue("Потери давления на трение на 1м, Па")] ПотериДавленияНаТрениеНа1МПа,
        /// <summary>
        /// The Кт caption keeps its unit "л^2/c^2" in the text, and the member name flattens it to
        /// л2с2.
        /// </summary>
        [DefaultLocalizeValue("Кт, Удельная характеристика трубопровода, л^2/c^2")] КтУдельнаяХарактеристикаТрубопроводал2с2,
        [DefaultLocalizeValue("Значение min, кПа")] ЗначениеMinКПа,
        [DefaultLocalizeValue("Значение max, кПа")] ЗначениеMaxКПа,
        /// <summary>
        /// The min and max Kv captions differ beyond the min and max word: the first text says
        /// "Kvs", the second only "Kv", and neither carries a unit.
        /// </summary>
        [DefaultLocalizeValue("Значение min Kvs")] ЗначениеMinKv,
        [DefaultLocalizeValue("Значение Kv")] ЗначениеMaxKv,
        [DefaultLocalizeValue("Объем, л")] ОбъемЛ,

        [DefaultLocalizeValue("Спецоборудование")] Спецоборудование,
        /// <summary>
        /// СпособЗаданияСопротивления and ТипСопротивления are captions. Постоянное and Переменное
        /// between them are neuter adjectives with no noun of their own.
        /// </summary>
        [DefaultLocalizeValue("Способ задания сопротивления")] СпособЗаданияСопротивления,
        [DefaultLocalizeValue("Постоянное")] Постоянное,
        [DefaultLocalizeValue("Переменное")] Переменное,
        [DefaultLocalizeValue("Тип сопротивления")] ТипСопротивления,
        /// <summary>
        /// This minimum-flow caption is declared far from the maximum and operating flow captions
        /// near the top, so its value does not sit next to theirs.
        /// </summary>
        [DefaultLocalizeValue("Минимальный расход воды, м³/ч")] МинимальныйРасходВоды_М__ч,

        [DefaultLocalizeValue("Описание в спецификации или короткое имя")] ОписаниеВСпецификацииИлиКороткоеИмя,

        [DefaultLocalizeValue("Фитинг")] Фитинг,
        [DefaultLocalizeValue("Вырез в вертикальном учатске")] ВырезВВертикальномУчатске,
        [DefaultLocalizeValue("Соеденение на вертикальных участках")] СоеденениеНаВертикальныхУчастках,
        [DefaultLocalizeValue("Потребитель на вертикальном участке")] ПотребительНаВертикальномУчастке,
        [DefaultLocalizeValue("Вертикальный выход из сети")] ВертикальныйВыходИзСети,
        [DefaultLocalizeValue("Новые без покрытия")] НовыеБезПокрытия,
        [DefaultLocalizeValue("Новые битумное")] НовыеБитумное,
        [DefaultLocalizeValue("Латунь")] Латунь,
        [DefaultLocalizeValue("Бронза")] Бронза,
        [DefaultLocalizeValue("Алюминиевый сплав")] АлюминиевыйСплав,
        [DefaultLocalizeValue("Никилиевый сплав")] НикилиевыйСплав,
        [DefaultLocalizeValue("Титан")] Титан,
        [DefaultLocalizeValue("Фарфор")] Фарфор,
        /// <summary>
        /// The member names are in English, unlike the neighbouring entries, and are used for a
        /// boiler's supply and return.
        /// </summary>
        [DefaultLocalizeValue("Подача")] HeatingBoilerOutput,
        [DefaultLocalizeValue("Обратка")] HeatingBoilerInput,
        /// <summary>
        /// This is a format string with two arguments. For example, "Т1" and 50 give "Т1 [ 50мм ]".
        /// Unlike Обратка__0_1_мм_, the default text has no leading word, so "Подача" appears only
        /// if argument 0 supplies it.
        /// </summary>
        [DefaultLocalizeValue("{0} [ {1}мм ]")] Подача__0_1_мм_,
        /// <summary>
        /// This is a format string with two arguments. For example, "Т1" and 50 give "Обратка Т1 [
        /// 50мм ]". A translation must keep both {0} and {1}, or string.Format will throw or drop a
        /// value.
        /// </summary>
        [DefaultLocalizeValue("Обратка {0} [ {1}мм ]")] Обратка__0_1_мм_,
        [DefaultLocalizeValue("Не использовать")] НеИспользовать,
        /// <summary>
        /// Each label combines the nominal response temperature, the bulb colour and the ambient
        /// air range into one string. The member name keeps only the number. For example,
        /// SprinklerTemperature141 is "141 °С (Синий), (от 71 до 100 °С включительно)".
        /// </summary>
        [DefaultLocalizeValue("57 °С (Оранжевый), (до 38 °С включительно)")] SprinklerTemperature57,
        [DefaultLocalizeValue("68 °С (Красный), (до 50 °С включительно)")] SprinklerTemperature68,
        [DefaultLocalizeValue("79 °С (Желтый), (от 51 до 58 °С включительно)")] SprinklerTemperature79,
        [DefaultLocalizeValue("93 °С (Зеленый), (от 59 до 70 °С включительно)")] SprinklerTemperature93,
        [DefaultLocalizeValue("141 °С (Синий), (от 71 до 100 °С включительно)")] SprinklerTemperature141,
        [DefaultLocalizeValue("182 °С (Фиолетовый), (от 101 до 140 °С включительно)")] SprinklerTemperature182,
        /// <summary>
        /// From 240 °С upwards, the labels carry no colour in brackets. The format is "&lt;t&gt;
        /// °С, (&lt;range&gt;)".
        /// </summary>
        [DefaultLocalizeValue("240 °С, (от 141 до 200 °С включительно)")] SprinklerTemperature240,
        [DefaultLocalizeValue("260 °С, (от 201 до 220 °С включительно)")] SprinklerTemperature260,
        [DefaultLocalizeValue("343 °С, (от 221 до 300 °С включительно)")] SprinklerTemperature343,
        /// <summary>
        /// This caption has no placeholder. The _0 key right after it has a longer text that ends
        /// in ": {0}", so it needs one argument when passed to string.Format.
        /// </summary>
        [DefaultLocalizeValue("Зависимость интенсивности орошения от давления")]
        ГрафикЗависимостиИнтенсивностиОрошенияОтДавления,
        /// <summary>
        /// This is a format string with one argument, such as a device name, which is appended
        /// after the colon.
        /// </summary>
        [DefaultLocalizeValue("График зависимости интенсивности орошения от давления: {0}")] ГрафикЗависимостиИнтенсивностиОрошенияОтДавления_0,
        /// <summary>
        /// This is a bare unit label for the X axis of the pressure chart. The Y-axis label
        /// follows.
        /// </summary>
        [DefaultLocalizeValue("МПа")] Давление_МПа_ОсьX,
        /// <summary>
        /// The Y-axis text is a unit only, "дм^3/(с*м^2)". The word Интенсивность has its own key
        /// at the end of the enum.
        /// </summary>
        [DefaultLocalizeValue("дм^3/(с*м^2)")] Интенсивность_Орошение_ОсьY,
        [DefaultLocalizeValue("Узел управления АУП")] УзелУправленияАУП,
        [DefaultLocalizeValue("Пожаротушение")] Пожаротушение,
        [DefaultLocalizeValue("Устройства\\Пожаротушение")] Устройства_Пожаротушение,
        [DefaultLocalizeValue("Кольцо сети")] КольцоСети,
        [DefaultLocalizeValue("Пена")] Пена,
        /// <summary>
        /// The text "Мат/Лист" holds both words joined by a slash, while the member name keeps only
        /// Мат.
        /// </summary>
        [DefaultLocalizeValue("Мат/Лист")] Мат,
        [DefaultLocalizeValue("Цилиндр")] Цилиндр,
        [DefaultLocalizeValue("Тип изоляции")] ТипИзоляции,
        [DefaultLocalizeValue("Толщина изоляции, мм")] ТолщинаИзоляции,
        [DefaultLocalizeValue("Внешний диаметр трубопровода, мм")] ВнешнийДиаметрТрубопровода,
        /// <summary>
        /// By name and text length, PumpSymbol belongs with the symbol keys near the top, but it is
        /// declared here, so its value is far from theirs. A value-range check over those symbols
        /// would not include it.
        /// </summary>
        [DefaultLocalizeValue("Нс")] PumpSymbol,
        [DefaultLocalizeValue("Водонагреватели")] Водонагреватели,
        [DefaultLocalizeValue("Водонагреватель")] Водонагреватель,
        [DefaultLocalizeValue("Расстояние между трубами, мм")] РасстояниеМеждуТрубами_Мм,

        [DefaultLocalizeValue("Воронка внутреннего водостока")] ВоронкаВнутреннегоВодостока,
        /// <summary>
        /// The angle keys are numbered 1 to 3 in their names, but only the first two refer to
        /// branches. Угол_Град_3 is the angle between outlets, and Угол_Град_ without a number is
        /// the plain angle caption.
        /// </summary>
        [DefaultLocalizeValue("Угол, град.")] Угол_Град_,
        [DefaultLocalizeValue("Угол 1-ой ветки, град.")] Угол_Град_1,
        [DefaultLocalizeValue("Угол 2-ой ветки, град.")] Угол_Град_2,
        [DefaultLocalizeValue("Угол между отводами, град.")] Угол_Град_3,
        [DefaultLocalizeValue("Узлы соединения")] УзлыСоединения,
        [DefaultLocalizeValue("Крестовина")] Крестовина,
        [DefaultLocalizeValue("Другое")] Другое,
        [DefaultLocalizeValue("Тип узла")] ТипУзла,
        [DefaultLocalizeValue("Категория")] Категория,
        [DefaultLocalizeValue("Узел соединения")] УзелСоединения,
        [DefaultLocalizeValue("Назначение ветки")] НазначениеВетки,
        [DefaultLocalizeValue("Ветка")] Ветка,
        /// <summary>
        /// This is a format string. For example, argument 3 gives "Ветка 3". A translation must
        /// keep the {0} placeholder.
        /// </summary>
        [DefaultLocalizeValue("Ветка {0}")] Ветка_0_,
        /// <summary>
        /// The ordinal texts use a numeral with a Russian ending (1-ая, 2-ой, 1-ый), while the
        /// member names spell the ordinal in words. Each gender form is its own key, so ПерваяВетка
        /// and ПервыйОтвод cannot share a translation.
        /// </summary>
        [DefaultLocalizeValue("1-ая ветка")] ПерваяВетка,
        [DefaultLocalizeValue("2-ая ветка")] ВтораяВетка,
        [DefaultLocalizeValue("1-ая магистраль")] ПерваяМагистраль,
        [DefaultLocalizeValue("2-ая магистраль")] ВтораяМагистраль,
        [DefaultLocalizeValue("1-ый отвод")] ПервыйОтвод,
        [DefaultLocalizeValue("2-ой отвод")] ВторойОтвод,
        [DefaultLocalizeValue("Метод соединения")] МетодСоединения,
        [DefaultLocalizeValue("Отступ трубы, мм")] ОтступТрубыМм,
        [DefaultLocalizeValue("Геометрия подрезки труб")] ГеометрияПодрезкиТруб,
        /// <summary>
        /// These length captions mirror the ordinal keys above. Their texts mix words, as in
        /// "первой ветки", with numerals, as in "1-й магистрали" and "1-го отвода".
        /// </summary>
        [DefaultLocalizeValue("Длина первой ветки, мм")] ДлинаПервойВетки_Мм,
        [DefaultLocalizeValue("Длина второй ветки, мм")] ДлинаВторойВетки_Мм,
        [DefaultLocalizeValue("Длина 1-й магистрали, мм")] Длина_1_йМагистрали_Мм,
        [DefaultLocalizeValue("Длина 2-й магистрали, мм")] Длина_2_йМагистрали_Мм,
        [DefaultLocalizeValue("Длина отвода, мм")] ДлинаОтвода_Мм,
        [DefaultLocalizeValue("Длина 1-го отвода, мм")] Длина_1_гоОтвода_Мм,
        [DefaultLocalizeValue("Длина 2-го отвода, мм")] Длина_2_гоОтвода_Мм,
        [DefaultLocalizeValue("Автоматическое заполнение")] АвтоматическоеЗаполнение,
        [DefaultLocalizeValue("Способ подключения")] СпособПодключения,
        /// <summary>
        /// Проходной and Тупиковый are masculine adjectives with no noun. Проходной is a separate
        /// key from ТройникПроходной, whose text puts the noun first.
        /// </summary>
        [DefaultLocalizeValue("Проходной")] Проходной,
        [DefaultLocalizeValue("Тупиковый")] Тупиковый,
        [DefaultLocalizeValue("Элемент")] Элемент,
        // Изоляция трубопровода
        [DefaultLocalizeValue("Структурная изоляция")] СтруктурнаяИзоляция,
        /// <summary>
        /// This is a format string for the thickness. For example, 20 gives "Структурная изоляция
        /// 20 мм.". The trailing full stop is part of the text.
        /// </summary>
        [DefaultLocalizeValue("Структурная изоляция {0} мм.")] СтруктурнаяИзоляция_0_мм,
        [DefaultLocalizeValue("Наличие изоляции")] НаличиеИзоляции,
        /// <summary>
        /// This key has the same default text as ТолщинаИзоляции. The two are separate keys and can
        /// be translated differently.
        /// </summary>
        [DefaultLocalizeValue("Толщина изоляции, мм")] ТолщинаИзоляцииМм,
        [DefaultLocalizeValue("Диаметр условного прохода, мм")] ДиаметрУсловногоПрохода_Мм,
        [DefaultLocalizeValue("Виброкомпенсатор")] Виброкомпенсатор,
        // Сборка
        [DefaultLocalizeValue("Сборочная единица")] СборочнаяЕдиница,
        [DefaultLocalizeValue("Матрица сборки")] МатрицаСборки,

        // Ключи, которыми пользуются библиотеки Prisarix и Prisarix.Heating
        [DefaultLocalizeValue("NН 0041 P")] NН0041P,
        [DefaultLocalizeValue("N Рр")] NРр,
        /// <summary>
        /// Each T_ text holds only a temperature, as in "141 °C", while the SprinklerTemperature
        /// labels hold temperature, colour and range in one string. Both kinds of key exist for the
        /// same temperature and are translated separately.
        /// </summary>
        [DefaultLocalizeValue("141 °C")] T_141_C,
        [DefaultLocalizeValue("182 °C")] T_182_C,
        [DefaultLocalizeValue("240 °C")] T_240_C,
        [DefaultLocalizeValue("260 °C")] T_260_C,
        [DefaultLocalizeValue("343 °C")] T_343_C,
        [DefaultLocalizeValue("57 °C")] T_57_C,
        [DefaultLocalizeValue("68 °C")] T_68_C,
        [DefaultLocalizeValue("79 °C")] T_79_C,
        [DefaultLocalizeValue("93 °C")] T_93_C,
        [DefaultLocalizeValue("Автоматически раздвижной опрыскиватель")] АвтоматическиРаздвижнойОпрыскиватель,
        [DefaultLocalizeValue("Бойлер")] Бойлер,
        [DefaultLocalizeValue("Бойлеры")] Бойлеры,
        /// <summary>
        /// ВнутреннийДиаметрМм has the same default text as ВнутреннийДиаметр_Мм earlier in the
        /// enum, and the two stay separate keys.
        /// </summary>
        [DefaultLocalizeValue("Внутренний диаметр, мм")] ВнутреннийДиаметрМм,
        [DefaultLocalizeValue("Водоснабжение")] Водоснабжение,
        [DefaultLocalizeValue("Воронка дренажная")] Воронкадренажная,
        [DefaultLocalizeValue("Время срабатывания колбы, с")] ВремяСрабатыванияКолбыС,
        /// <summary>
        /// ДавлениеМаксимальное and ДавлениеМинимальное put the noun first and carry no unit,
        /// unlike МаксимальноеРабочееДавлениеМПа and МинимальноеРабочееДавлениеМПа, which state
        /// МПа.
        /// </summary>
        [DefaultLocalizeValue("Давление максимальное")] ДавлениеМаксимальное,
        [DefaultLocalizeValue("Давление минимальное")] ДавлениеМинимальное,
        [DefaultLocalizeValue("Диаметр арматуры")] ДиаметрАрматуры,
        [DefaultLocalizeValue("Дренчерный оросительный оповещатель")] ДренчерныйОросительныйОповещатель,
        [DefaultLocalizeValue("Зависимость интенсивности орошения от стандартного выходного давления")] ЗависимостьИнтенсивностиОрошенияОтСтандартногоВыходногоДавления,
        /// <summary>
        /// The parentheses and hyphen in "(на три-четыре)" become underscores in the member name.
        /// </summary>
        [DefaultLocalizeValue("Количество в гнезде (на три-четыре)")] КоличествоВГнезде_на_три_четыре_,
        [DefaultLocalizeValue("Коэффициент проницаемости")] КоэффициентПроницаемости,
        [DefaultLocalizeValue("Кран")] Кран,
        [DefaultLocalizeValue("Ксм")] Ксм,
        [DefaultLocalizeValue("Объем внутреннего пространства, л")] ОбъемВнутреннегоПространства_Л,
        [DefaultLocalizeValue("Отопление")] Отопление,
        [DefaultLocalizeValue("Площадь зоны орошения")] ПлощадьЗоныОрошения,
        [DefaultLocalizeValue("Противопожарный водопровод")] ПротивопожарныйВодопровод,
        /// <summary>
        /// The Latin letters PPR stay in both the text and the name. The hyphen in "PPR-труб" is
        /// left out of the name, which gives PPRтруб.
        /// </summary>
        [DefaultLocalizeValue("Расстояние между PPR-труб при разводке")] РасстояниеМеждуPPRтрубПриРазводке,
        /// <summary>
        /// Расход and Расход, л/мин are separate keys. Only the second carries a unit, and it is
        /// litres per minute, not the м³/ч of the water-meter captions.
        /// </summary>
        [DefaultLocalizeValue("Расход")] Расход,
        [DefaultLocalizeValue("Расход, л/мин")] РасходВЛитрахВМинуту,
        [DefaultLocalizeValue("Роспуск")] Роспуск,
        [DefaultLocalizeValue("Спринклерный оросительный оповещатель")] СпринклерныйОросительныйОповещатель,
        [DefaultLocalizeValue("Тап")] Тап,
        [DefaultLocalizeValue("Температура срабатывания колбы")] ТемператураСрабатыванияКолбы,
        [DefaultLocalizeValue("Тип оросителя")] ТипОросителя,
        [DefaultLocalizeValue("Число")] Число,

        // Ключи, которыми пользуются библиотеки Prisarix, Prisarix.OPS.Db и Prisarix.ObjectLib.ASU.Db
        [DefaultLocalizeValue("График интенсивности орошения {0}")]
        ГрафикИнтенсивностиОрошения_Name,

        /// <summary>
        /// Давление follows ГрафикИнтенсивностиОрошения_Name, whose text ends in a {0} placeholder
        /// and so needs one argument when formatted. Давление has no unit, unlike
        /// Давление_МПа_ОсьX, whose text is the unit alone.
        /// </summary>
        [DefaultLocalizeValue("Давление")]
        Давление,

        /// <summary>
        /// Интенсивность is the last member and has no trailing comma, so a member added after it
        /// needs a comma after Интенсивность first. Adding a member at the end, rather than
        /// inserting one, leaves every existing value unchanged.
        /// </summary>
        [DefaultLocalizeValue("Интенсивность")]
        Интенсивность
    }
}
