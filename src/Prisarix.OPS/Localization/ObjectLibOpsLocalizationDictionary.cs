/*
 * Declares the OPS localization keys as one enum. Each member is a key, and its
 * DefaultLocalizeValue attribute holds the text used when no translation is given. The
 * LocalizationEnum attribute on the type passes the name "OpsLocalizationDictionary", which is not
 * the enum's own type name. Nothing in the file looks up, formats or checks these texts. Members
 * with {0} or {1} placeholders rely on the caller to supply the values. After Routers come three
 * appended blocks, two of whose texts are mostly English phrases that mirror the member names.
 */
using Prisarix.Platform.Localization;
namespace Prisarix.OPS.Localization
{
	/// <summary>
	/// Список ключей состоит из элементов, описывающих ресурсы внутри него.
	/// 
	/// Порядок указания аргументов для каждого ресурса:
	/// 1) Ключ для получения ресурса.
	/// 2) Значение ресурса для языка по умолчанию.
	/// 
	/// Если язык по умолчанию не указан, в качестве языка по умолчанию выбирается первый из имеющегося списка.
	/// Рекомендуемый язык по умолчанию: en-*
	/// </summary>
	[LocalizationEnum("OpsLocalizationDictionary")]
	public enum ObjectLibOpsLocalizationDictionary
	{
		/// <summary>
		/// Members carry no explicit numbers, so each takes its position counted from zero. This
		/// member is 0, Thermal 1, Smoke 2, Flame 3, AlarmButton 4, Gas 5, and Routers at the end
		/// is 651. Inserting, removing or reordering a member renumbers every member after it, so a
		/// number stored as an integer would then map to a different text. Appending new members at
		/// the end keeps all existing numbers. Because this member is 0, it is also
		/// default(ObjectLibOpsLocalizationDictionary), which any unset field or variable of this
		/// type holds.
		/// </summary>
		[DefaultLocalizeValue("Выбор УЗД постоянного шума")]
		ВыборУЗДПостоянногоШума,

		/// <summary>
		/// Thermal through Gas have English member names and one-word Russian texts for detector
		/// kinds. The plural forms Тепловые, Дымовые, Ручные and Газовые further down are separate
		/// keys, so a translation of one form does not fill the other.
		/// </summary>
		[DefaultLocalizeValue("Тепловой")]
		Thermal,

		[DefaultLocalizeValue("Дымовой")]
		Smoke,

		[DefaultLocalizeValue("Пламени")]
		Flame,

		/// <summary>
		/// The name AlarmButton and the text "Ручной" describe the same detector kind in different
		/// wording. Code refers to the member by its name, so editing the text leaves every
		/// reference unchanged.
		/// </summary>
		[DefaultLocalizeValue("Ручной")]
		AlarmButton,

		[DefaultLocalizeValue("Газовый")]
		Gas,

		/// <summary>
		/// ПорядковыйНомер, ПорядковыйНомерВШлейфе and АдресПорядковыйНомерВШлейфе are three
		/// separate keys. The last joins address and number with " / " inside one label.
		/// </summary>
		[DefaultLocalizeValue("Порядковый номер")]
		ПорядковыйНомер,

		/// <summary>
		/// The closing period belongs to the stored text, as it does in the other two-sentence
		/// "Распределительные коробки" labels further down. A caller that adds its own period after
		/// the text would print two.
		/// </summary>
		[DefaultLocalizeValue("Распределительные коробки. Подключение.")]
		РаспределительныеКоробкиПодключение,

		[DefaultLocalizeValue("Контакты")]
		Контакты,

		/// <summary>
		/// This pairs with Контакты above, one for the forward contacts and one for the return
		/// contacts. The two keys are translated independently.
		/// </summary>
		[DefaultLocalizeValue("Контакты для возврата")]
		КонтактыДляВозврата,

		[DefaultLocalizeValue("Топология подключения")]
		ТопологияПодключения,

		/// <summary>
		/// The member name says ЧислоВыходов while the default text reads "Число ответвлений".
		/// References use the name, so the wording can change without touching any code that uses
		/// the key.
		/// </summary>
		[DefaultLocalizeValue("Число ответвлений")]
		ЧислоВыходов,

		/// <summary>
		/// A space separates the word from {0}, so 2 gives "Ответвление 2". Ответвление further
		/// down is the same word without a placeholder and is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Ответвление {0}")]
		Ответвление_0_,

		[DefaultLocalizeValue("Задать порядок")]
		ЗадатьПорядок,

		/// <summary>
		/// This plural and УстройствоКоммутации just below are separate keys, like the other
		/// singular and plural pairs in this enum. Each needs its own translation.
		/// </summary>
		[DefaultLocalizeValue("Устройства коммутации")]
		УстройстваКоммутации,

		[DefaultLocalizeValue("Устройство коммутации")]
		УстройствоКоммутации,

		/// <summary>
		/// With "X" in {0} this reads "Подключен: X". The colon and the space after it are part of
		/// the text.
		/// </summary>
		[DefaultLocalizeValue("Подключен: {0}")]
		Подключен__0_,

		/// <summary>
		/// No space separates {0} from "мм.", so 2500 gives "H = 2500мм."
		/// </summary>
		[DefaultLocalizeValue("H = {0}мм.")]
		H__0_мм_,

		[DefaultLocalizeValue("Тип коробки")]
		ТипКоробки,

		/// <summary>
		/// НомерППК, НомерСУ and НомерШлейфа label single numbers. The combined labels НомерППК_СУ,
		/// НомерППК_НомерСУ and НомерППК_НомерСУ_НомерУсилителя further down are separate keys with
		/// their own separators.
		/// </summary>
		[DefaultLocalizeValue("Номер ППК")]
		НомерППК,

		[DefaultLocalizeValue("Номер СУ")]
		НомерСУ,

		[DefaultLocalizeValue("Номер шлейфа")]
		НомерШлейфа,

		/// <summary>
		/// The marking label and ШлейфПодключения two members below refer to the same loop in
		/// different wording and are independent keys.
		/// </summary>
		[DefaultLocalizeValue("Маркировка шлейфа подключения")]
		МаркировкаШлейфаПодключения,

		[DefaultLocalizeValue("Номер устройства")]
		НомерУстройства,

		[DefaultLocalizeValue("Шлейф подключения")]
		ШлейфПодключения,

		[DefaultLocalizeValue("Порядковый номер в шлейфе")]
		ПорядковыйНомерВШлейфе,

		/// <summary>
		/// Where the text has a slash, a space or punctuation that an identifier cannot contain,
		/// the name has underscores or simply leaves it out. Here " / " disappears from the name
		/// entirely.
		/// </summary>
		[DefaultLocalizeValue("Адрес / Порядковый номер в шлейфе")]
		АдресПорядковыйНомерВШлейфе,

		[DefaultLocalizeValue("Количество АКБ")]
		КоличествоАКБ,

		[DefaultLocalizeValue("Используемая АКБ")]
		ИспользуемоеАКБ,

		/// <summary>
		/// The abbreviation stands alone here. КоличествоАКБ and ИспользуемоеАКБ above use it
		/// inside longer labels, and each of the three is its own key.
		/// </summary>
		[DefaultLocalizeValue("АКБ")]
		АКБ,

		[DefaultLocalizeValue("Ответвление")]
		Ответвление,

		[DefaultLocalizeValue("Разделитель шлейфов")]
		РазделительШлейфов,

		[DefaultLocalizeValue("Распределительные коробки")]
		РаспределительныеКоробки,

		[DefaultLocalizeValue("Выход из распределительной коробки")]
		ВыходИзРаспределительнойКоробки,

		[DefaultLocalizeValue("Подключение распределительной коробки")]
		ПодключениеРаспределительнойКоробки,

		/// <summary>
		/// The star and loop variants and the star hub label below share the "Распределительные
		/// коробки" prefix. The text in parentheses or after the period is what tells them apart.
		/// </summary>
		[DefaultLocalizeValue("Распределительные коробки (звезда)")]
		РаспределительныеКоробкиЗвезда,

		[DefaultLocalizeValue("Распределительные коробки (шлейф)")]
		РаспределительныеКоробкиШлейф,

		/// <summary>
		/// The name ends in Хаб while the text says "Узел подключения." with a closing period.
		/// References go by the name only.
		/// </summary>
		[DefaultLocalizeValue("Распределительные коробки (звезда). Узел подключения.")]
		РаспределительныеКоробкиЗвездаХаб,

		/// <summary>
		/// Short and full forms of the same label are kept as separate keys. The same pairing
		/// recurs for the Кол-во and Макс. labels below.
		/// </summary>
		[DefaultLocalizeValue("Кол-во парных контактов")]
		Кол_воПарныхКонтактов,

		[DefaultLocalizeValue("Количество парных контактов")]
		КоличествоПарныхКонтактов,

		/// <summary>
		/// The plural УстройстваОкончанияШлейфа appears much later as a separate key.
		/// </summary>
		[DefaultLocalizeValue("Устройство окончания шлейфа")]
		УстройствоОкончанияШлейфа,

		/// <summary>
		/// The "(old)" suffix is part of the default text, and the name keeps it as _old_. This key
		/// is separate from УстройстваКоммутации, whose text has no suffix.
		/// </summary>
		[DefaultLocalizeValue("Устройства коммутации (old)")]
		УстройстваКоммутации_old_,

		[DefaultLocalizeValue("Количество адресов")]
		КоличествоАдресов,

		[DefaultLocalizeValue("Распаечные коробки")]
		РаспаечныеКоробки,

		[DefaultLocalizeValue("Устройства защиты от КЗ")]
		УстройстваЗащитыОтКЗ,

		/// <summary>
		/// The upper bound comes first, and ЭлектротехническиеДанные sits between it and the lower
		/// bound. Position only fixes each member's number and pairs nothing; the names pair by
		/// _Верхний_ and _Нижний_.
		/// </summary>
		[DefaultLocalizeValue("Диапазон напряжений, верхний, В")]
		ДиапазонНапряжений_Верхний_В,

		[DefaultLocalizeValue("Электротехнические данные")]
		ЭлектротехническиеДанные,

		[DefaultLocalizeValue("Диапазон напряжений, нижний, В")]
		ДиапазонНапряжений_Нижний_В,

		/// <summary>
		/// This differs from ДиапазонНапряженийОт_220В_Верхний_В further down only by the "В" after
		/// 220 in both name and text. The two are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Диапазон напряжений от ~220, верхний, В")]
		ДиапазонНапряженийОт_220_Верхний_В,

		/// <summary>
		/// The "~" before 220 is part of the text. In the name it is replaced by the underscore
		/// after От.
		/// </summary>
		[DefaultLocalizeValue("Диапазон напряжений от ~220, нижний, В")]
		ДиапазонНапряженийОт_220_Нижний_В,

		/// <summary>
		/// "мА" in the text appears as _МА in the name, and "В" as _В. Because of this the names of
		/// the current and voltage labels end in their units.
		/// </summary>
		[DefaultLocalizeValue("Ток потребления прибора, мА")]
		ТокПотребленияПрибора_МА,

		/// <summary>
		/// The trailing space is part of the value. The other current and linear-coefficient labels
		/// down to ЛинейныйКоэффициент_24В also end with one.
		/// </summary>
		[DefaultLocalizeValue("Максимальный ток в дежурном режиме, мА ")]
		МаксимальныйТокВДежурномРежиме_МА,

		/// <summary>
		/// The "Iдр, " prefix adds the symbol before the same wording as
		/// МаксимальныйТокВДежурномРежиме_МА above. Both keys exist, so a screen can show the label
		/// with or without the symbol.
		/// </summary>
		[DefaultLocalizeValue("Iдр, Максимальный ток в дежурном режиме, мА ")]
		Iдр_МаксимальныйТокВДежурномРежиме_МА,

		/// <summary>
		/// The name says Пожар while the text reads "тревожном режиме". Several current and
		/// capacity members below use Пожар or Пожарном in the name with the same alarm-mode
		/// wording.
		/// </summary>
		[DefaultLocalizeValue("Максимальный ток в тревожном режиме, мА ")]
		МаксимальныйТокВРежиме_Пожар__МА,

		/// <summary>
		/// This is the symbol-prefixed form of the alarm-mode current label above, with "Iрп, " in
		/// front. It is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Iрп, Максимальный ток в тревожном режиме, мА ")]
		Iрп_МаксимальныйТокВРежиме_Пожар__МА,

		/// <summary>
		/// Parentheses cannot appear in an identifier, so "(K12)" becomes the leading _K12_ in the
		/// name. The unprefixed ЛинейныйКоэффициент_12В below has the same wording without the
		/// symbol.
		/// </summary>
		[DefaultLocalizeValue("(K12) Линейный коэффициент, 12В ")]
		_K12_ЛинейныйКоэффициент_12В,

		[DefaultLocalizeValue("Линейный коэффициент, 12В ")]
		ЛинейныйКоэффициент_12В,

		[DefaultLocalizeValue("(K24) Линейный коэффициент, 24В ")]
		_K24_ЛинейныйКоэффициент_24В,

		[DefaultLocalizeValue("Линейный коэффициент, 24В ")]
		ЛинейныйКоэффициент_24В,

		/// <summary>
		/// This label has no trailing space, unlike the maximum-current labels above, so the two
		/// groups do not produce identical strings.
		/// </summary>
		[DefaultLocalizeValue("Ток потребления в дежурном режиме, мА")]
		ТокПотребленияВДежурномРежиме_МА,

		/// <summary>
		/// ТокПотребленияВПожарномРежиме_МА further down has exactly this default text. It is a
		/// separate key, and each needs its own translation.
		/// </summary>
		[DefaultLocalizeValue("Ток потребления в тревожном режиме, мА")]
		ТокПотребленияВРежиме_Пожар__МА,

		[DefaultLocalizeValue("Питание по шлейфу")]
		ПитаниеПоШлейфу,

		/// <summary>
		/// The name says Батареи while the text uses the abbreviation "АКБ". Only the name is used
		/// in code.
		/// </summary>
		[DefaultLocalizeValue("Питание от АКБ")]
		ПитаниеОтБатареи,

		[DefaultLocalizeValue("Тип подключаемых устройств")]
		ТипПодключаемыхУстройств,

		[DefaultLocalizeValue("Файл схемы подключений")]
		ФайлСхемыПодключений,

		[DefaultLocalizeValue("Схемы подключений")]
		СхемыПодключений,

		[DefaultLocalizeValue("Адресность")]
		Адресность,

		/// <summary>
		/// The two members below add ": Излучатель" and ": Приемник/Отражатель" after this same
		/// text, using a colon as the separator between category and part.
		/// </summary>
		[DefaultLocalizeValue("Извещатели линейные")]
		ИзвещателиЛинейные,

		[DefaultLocalizeValue("Извещатели линейные: Излучатель")]
		ИзвещателиЛинейныеИзлучатель,

		[DefaultLocalizeValue("Извещатели линейные: Приемник/Отражатель")]
		ИзвещателиЛинейныеПриемникОтражатель,

		/// <summary>
		/// The trailing colon is part of the text, and the name marks it with a final underscore. A
		/// caller that adds its own colon would print two.
		/// </summary>
		[DefaultLocalizeValue("Тип извещателя:")]
		ТипИзвещателя_,

		[DefaultLocalizeValue("Назначение извещателя")]
		НазначениеИзвещателя,

		[DefaultLocalizeValue("Наличие устройства защиты от КЗ")]
		НаличиеУстройстваЗащитыОтКЗ,

		/// <summary>
		/// The text shortens "излучателем" to "излуч-м". The hyphen is replaced by an underscore in
		/// the name.
		/// </summary>
		[DefaultLocalizeValue("Расстояние между излуч-м и приемником, м")]
		РасстояниеМеждуИзлуч_мИПриемником_М,

		[DefaultLocalizeValue("Максимальное расстояние между излучателем и приемником")]
		МаксимальноеРасстояниеМеждуИзлучателемИПриемником,

		[DefaultLocalizeValue("Диапазон напряжений от ~220В, верхний, В")]
		ДиапазонНапряженийОт_220В_Верхний_В,

		[DefaultLocalizeValue("Диапазон напряжений от ~220В, нижний, В")]
		ДиапазонНапряженийОт_220В_Нижний_В,

		[DefaultLocalizeValue("Тепловые")]
		Тепловые,

		/// <summary>
		/// Тепловые, Дымовые, Ручные and Газовые are plural group labels. ИзвещателиТочечные sits
		/// among them only because of its position in the enum.
		/// </summary>
		[DefaultLocalizeValue("Дымовые")]
		Дымовые,

		[DefaultLocalizeValue("Извещатели точечные")]
		ИзвещателиТочечные,

		[DefaultLocalizeValue("Ручные")]
		Ручные,

		[DefaultLocalizeValue("Газовые")]
		Газовые,

		[DefaultLocalizeValue("Наличие базового основания")]
		НаличиеБазовогоОснования,

		[DefaultLocalizeValue("Извещатель охранный")]
		ИзвещательОхранный,

		/// <summary>
		/// ИзвещательОхранный and КонтролируемыйПараметр come before the list of guard detector
		/// principles that starts with Омические.
		/// </summary>
		[DefaultLocalizeValue("Контролируемый параметр")]
		КонтролируемыйПараметр,

		/// <summary>
		/// Singular forms of most of these principles come later, starting with Омический, in the
		/// same order. Each form is its own key.
		/// </summary>
		[DefaultLocalizeValue("Омические")]
		Омические,

		[DefaultLocalizeValue("Магнитоконтактные")]
		Магнитоконтактные,

		[DefaultLocalizeValue("Путевые конечные")]
		ПутевыеКонечные,

		/// <summary>
		/// The hyphen in "Ударно-контактные" is replaced by an underscore in the name, as in the
		/// other hyphenated labels such as the Оптико-электронные ones below.
		/// </summary>
		[DefaultLocalizeValue("Ударно-контактные")]
		Ударно_контактные,

		[DefaultLocalizeValue("Пьезоэлектрические")]
		Пьезоэлектрические,

		[DefaultLocalizeValue("Емкостные")]
		Емкостные,

		[DefaultLocalizeValue("Звуковые")]
		Звуковые,

		[DefaultLocalizeValue("Ультразвуковые")]
		Ультразвуковые,

		/// <summary>
		/// The five optical-electronic kinds differ only in the trailing words "активные
		/// одноблочные", "активные двублочные" and so on. Adding a kind in the middle of the list
		/// would renumber every later member.
		/// </summary>
		[DefaultLocalizeValue("Оптико-электронные активные одноблочные")]
		Оптико_электронныеАктивныеОдноблочные,

		[DefaultLocalizeValue("Оптико-электронные активные двублочные")]
		Оптико_электронныеАктивныеДвублочные,

		[DefaultLocalizeValue("Оптико-электронные пассивные объемные")]
		Оптико_электронныеПассивныеОбъемные,

		[DefaultLocalizeValue("Оптико-электронные пассивные поверхностные")]
		Оптико_электронныеПассивныеПоверхностные,

		[DefaultLocalizeValue("Оптико-электронные пассивные линейные")]
		Оптико_электронныеПассивныеЛинейные,

		[DefaultLocalizeValue("Комбинированные")]
		Комбинированные,

		[DefaultLocalizeValue("Радиоволновые одноблочные")]
		РадиоволновыеОдноблочные,

		[DefaultLocalizeValue("Радиоволновые двублочные")]
		РадиоволновыеДвублочные,

		/// <summary>
		/// The qualifier in parentheses is part of the text. The name wraps it in underscores, so
		/// _ручные_ ends the identifier.
		/// </summary>
		[DefaultLocalizeValue("Тревожной сигнализации (ручные)")]
		ТревожнойСигнализации_ручные_,

		[DefaultLocalizeValue("Тревожной сигнализации (ножные)")]
		ТревожнойСигнализации_ножные_,

		[DefaultLocalizeValue("Электроконтактные")]
		Электроконтактные,

		/// <summary>
		/// {0} follows "№" with no space, and {1} follows ": ". With 2 in {0} the text starts
		/// "Шлейф №2: ". The interface, input, output, relay, port and channel texts use the same
		/// placeholder layout. If the text is filled with string.Format, supplying fewer arguments
		/// than the highest placeholder needs throws FormatException.
		/// </summary>
		[DefaultLocalizeValue("Шлейф №{0}: {1}")]
		Шлейф__0___1_,

		/// <summary>
		/// Unlike the numbered texts around it, this one has no "№" and no {1}. With 2 it reads
		/// "Интерфейс 2". string.Format ignores extra arguments, so passing a second value does no
		/// harm.
		/// </summary>
		[DefaultLocalizeValue("Интерфейс {0}")]
		Интерфейс_0_,

		[DefaultLocalizeValue("Ввод №{0}: {1}")]
		Ввод__0___1_,

		[DefaultLocalizeValue("Вывод №{0}: {1}")]
		Вывод__0___1_,

		[DefaultLocalizeValue("Реле №{0}: {1}")]
		Реле__0___1_,

		[DefaultLocalizeValue("Порт №{0}: {1}")]
		Порт__0___1_,

		/// <summary>
		/// ТипыУстройств, Шлейфы, Интерфейсы, Электропитание and Порты are plain group headings
		/// with no placeholders. Интерфейсы and Порты have exact duplicates in the last block,
		/// LocalizationConstTrainInterface and LocalizationConstDevicePort.
		/// </summary>
		[DefaultLocalizeValue("Типы устройств")]
		ТипыУстройств,

		[DefaultLocalizeValue("Шлейфы")]
		Шлейфы,

		[DefaultLocalizeValue("Интерфейсы")]
		Интерфейсы,

		[DefaultLocalizeValue("Электропитание")]
		Электропитание,

		[DefaultLocalizeValue("Порты")]
		Порты,

		/// <summary>
		/// In a regular string literal "\\" is one backslash, so the displayed text is
		/// Устройства\Общие. The same holds for the group texts down to
		/// Устройства_ИсточникиПитания. A single backslash would start an escape sequence, and "\О"
		/// is not a valid escape, so it would not compile.
		/// </summary>
		[DefaultLocalizeValue("Устройства\\Общие")]
		Устройства_Общие,

		[DefaultLocalizeValue("Устройства\\Охранная сигнализация")]
		Устройства_ОхраннаяСигнализация,

		[DefaultLocalizeValue("Устройства\\Пожарная сигнализация")]
		Устройства_ПожарнаяСигнализация,

		[DefaultLocalizeValue("Устройства\\Оповещение")]
		Устройства_Оповещение,

		[DefaultLocalizeValue("Устройства\\Видеонаблюдение")]
		Устройства_Видеонаблюдение,

		[DefaultLocalizeValue("Устройства\\СКУД")]
		Устройства_СКУД,

		[DefaultLocalizeValue("Устройства\\Источники питания")]
		Устройства_ИсточникиПитания,

		/// <summary>
		/// This is the plain heading. Устройства_ИсточникиПитания above holds the same words under
		/// the "Устройства\" path prefix, and ИсточникиПитанияИБоксы further down is a broader
		/// heading.
		/// </summary>
		[DefaultLocalizeValue("Источники питания")]
		ИсточникиПитания,

		[DefaultLocalizeValue("Устройства контроля и управления")]
		УстройстваКонтроляИУправления,

		[DefaultLocalizeValue("Тип оборудования")]
		ТипОборудования,

		[DefaultLocalizeValue("Тип пользовательского оборудования")]
		ТипПользовательскогоОборудования,

		[DefaultLocalizeValue("Модули управления")]
		МодулиУправления,

		[DefaultLocalizeValue("Модули пуска")]
		МодулиПуска,

		/// <summary>
		/// The name is spelled АдресныеМодуди, and references must use it letter for letter. The
		/// text itself reads "Адресные модули".
		/// </summary>
		[DefaultLocalizeValue("Адресные модули")]
		АдресныеМодуди,

		/// <summary>
		/// The abbreviated form "Польз. тип" has its full counterpart ПользовательскийТип further
		/// down. The period and space in the text both become one underscore in the name.
		/// </summary>
		[DefaultLocalizeValue("Польз. тип")]
		Польз_Тип,

		[DefaultLocalizeValue("ППК")]
		ППК,

		[DefaultLocalizeValue("Кол-во поддерживаемых устройств по интерфейсу")]
		Кол_воПоддерживаемыхУстройствПоИнтерфейсу,

		[DefaultLocalizeValue("Кол-во поддерживаемых сетевых устройств (контроллеров) по интерфейсу")]
		Кол_воПоддерживаемыхСетевыхУстройств_контроллеров_ПоИнтерфейсу,

		[DefaultLocalizeValue("Макс. прот-сть линии по интерфейсу, м")]
		Макс_Прот_стьЛинииПоИнтерфейсу_М,

		[DefaultLocalizeValue("Максимальная протяженность линии связи по интерфейсу, м")]
		МаксимальнаяПротяженностьЛинииСвязиПоИнтерфейсу_М,

		/// <summary>
		/// The letter after "прот-" in this text and in the printer label below must be kept as it
		/// is. A lookup by text, rather than by key, only matches if every character is the same.
		/// </summary>
		[DefaultLocalizeValue("Макс. прот-cть линии с ПЭВМ, м")]
		Макс_Прот_cтьЛинииСПЭВМ_М,

		[DefaultLocalizeValue("Максимальная протяженность линии связи с ПЭВМ, м")]
		МаксимальнаяПротяженностьЛинииСвязиСПЭВМ_М,

		[DefaultLocalizeValue("Макс. прот-cть линии с принтером, м")]
		Макс_Прот_cтьЛинииСПринтером_М,

		[DefaultLocalizeValue("Максимальная протяженность линии связи с принтером, м")]
		МаксимальнаяПротяженностьЛинииСвязиСПринтером_М,

		[DefaultLocalizeValue("Сетевые устройства")]
		СетевыеУстройства,

		/// <summary>
		/// "уст-ва" is an abbreviation whose hyphen becomes an underscore in the name. The
		/// full-word labels use "устройств" instead.
		/// </summary>
		[DefaultLocalizeValue("Тип сетевого уст-ва")]
		ТипСетевогоУст_ва,

		[DefaultLocalizeValue("Тип пользовательского уст-ва")]
		ТипПользовательскогоУст_ва,

		/// <summary>
		/// The singular forms from КонтроллерШлейфаСигнализации onward further down follow the same
		/// order as this plural list, without СКУД. The singular and plural keys are independent.
		/// </summary>
		[DefaultLocalizeValue("Контроллеры шлейфа сигнализации")]
		КонтроллерыШлейфаСигнализации,

		[DefaultLocalizeValue("Контроллеры адресно-аналогового шлейфа")]
		КонтроллерыАдресно_аналоговогоШлейфа,

		[DefaultLocalizeValue("СКУД")]
		СКУД,

		[DefaultLocalizeValue("Контроллеры исполнительных устройств")]
		КонтроллерыИсполнительныхУстройств,

		[DefaultLocalizeValue("Пульты управления")]
		ПультыУправления,

		[DefaultLocalizeValue("Индикаторные панели")]
		ИндикаторныеПанели,

		[DefaultLocalizeValue("Преобразователи интерфейсов")]
		ПреобразователиИнтерфейсов,

		[DefaultLocalizeValue("Адресные расширители")]
		АдресныеРасширители,

		[DefaultLocalizeValue("Шифроустройства")]
		Шифроустройства,

		[DefaultLocalizeValue("Дешифраторы")]
		Дешифраторы,

		[DefaultLocalizeValue("Усилители звука")]
		УсилителиЗвука,

		/// <summary>
		/// This heading opens a plural list from Турникеты to Приводы. Шлагбаум in it has singular
		/// text, and the singular forms Турникет to Привод come later.
		/// </summary>
		[DefaultLocalizeValue("Исполнительные устройства")]
		ИсполнительныеУстройства,

		[DefaultLocalizeValue("Турникеты")]
		Турникеты,

		[DefaultLocalizeValue("Шлагбаум")]
		Шлагбаум,

		/// <summary>
		/// Замки and Доводчики are plurals here. The singular Замок and Доводчик further down
		/// belong to the access-control group.
		/// </summary>
		[DefaultLocalizeValue("Замки")]
		Замки,

		[DefaultLocalizeValue("Доводчики")]
		Доводчики,

		[DefaultLocalizeValue("Механизмы опускания лифтов")]
		МеханизмыОпусканияЛифтов,

		[DefaultLocalizeValue("Механизмы подачи воды и газа при пожаре")]
		МеханизмыПодачиВодыИГазаПриПожаре,

		[DefaultLocalizeValue("Клапаны дымоудаления")]
		КлапаныДымоудаления,

		[DefaultLocalizeValue("Клапаны огнезадерживающие")]
		КлапаныОгнезадерживающие,

		[DefaultLocalizeValue("Клапаны обратные")]
		КлапаныОбратные,

		[DefaultLocalizeValue("Приводы")]
		Приводы,

		[DefaultLocalizeValue("Оповещатели")]
		Оповещатели,

		[DefaultLocalizeValue("Вторичный источник звука")]
		ВторичныйИсточникЗвука,

		/// <summary>
		/// The "Оповещатели: " prefix marks a sub-item of the notifier category. The same style is
		/// used for Оповещатели_ОсьОповещателя and the related members further down.
		/// </summary>
		[DefaultLocalizeValue("Оповещатели: Вторичные источники звука")]
		ОповещателиВторичныеИсточникиЗвука,

		[DefaultLocalizeValue("Тип оповещателя")]
		ТипОповещателя,

		[DefaultLocalizeValue("Тип системы")]
		ТипСистемы,

		[DefaultLocalizeValue("Исполнение")]
		Исполнение,

		/// <summary>
		/// The degree sign is part of the text. DirectivityAngleDescription below is a separate key
		/// with the longer explanatory wording.
		/// </summary>
		[DefaultLocalizeValue("Угол направленности, °")]
		DirectivityAngle,

		[DefaultLocalizeValue("Угол раскрыва оповещателя")]
		DirectivityAngleDescription,

		[DefaultLocalizeValue("Минимальная мощность, Вт")]
		МинимальнаяМощность_Вт,

		/// <summary>
		/// The name has no frequency suffix, and its text is the 1000 Гц variant. The 500, 2000 and
		/// 4000 Гц variants below add the frequency to the name. The summed, maximum, 3 m and
		/// control-point УЗД groups further down follow the same pattern.
		/// </summary>
		[DefaultLocalizeValue("Чувствительность оповещателя УЗД(1 Вт/м), дБ (1000Гц)")]
		ЧувствительностьОповещателя_SPL_1Вт_м__ДБ,

		[DefaultLocalizeValue("Чувствительность оповещателя УЗД(1 Вт/м), дБ (500Гц)")]
		ЧувствительностьОповещателя_SPL_1Вт_м__ДБ_500Гц,

		[DefaultLocalizeValue("Чувствительность оповещателя УЗД(1 Вт/м), дБ (2000Гц)")]
		ЧувствительностьОповещателя_SPL_1Вт_м__ДБ_2000Гц,

		[DefaultLocalizeValue("Чувствительность оповещателя УЗД(1 Вт/м), дБ (4000Гц)")]
		ЧувствительностьОповещателя_SPL_1Вт_м__ДБ_4000Гц,

		/// <summary>
		/// This hint states that a zero frequency-specific sensitivity falls back to the 1000 Гц
		/// value. Only the wording is kept here, so it has to be changed along with the calculation
		/// it describes.
		/// </summary>
		[DefaultLocalizeValue("Если задано 0, в расчёте используется чувствительность оповещателя на 1000 Гц")]
		FrequencySensitivityFallbackDescription,

		/// <summary>
		/// "(max0)" in the text appears as _max0_ in the name. This is a separate key from the
		/// SPL_max__ summed labels further down.
		/// </summary>
		[DefaultLocalizeValue("Громкость оповещателя, УЗД(max0), дБ")]
		ГромкостьОповещателя_SPL_max0__ДБ,

		/// <summary>
		/// These five notifier types come back as "Оповещатель ..." labels further down. There the
		/// sound and light types are in the opposite order. Each label is its own key.
		/// </summary>
		[DefaultLocalizeValue("Световой")]
		Световой,

		[DefaultLocalizeValue("Звуковой")]
		Звуковой,

		[DefaultLocalizeValue("Речевой")]
		Речевой,

		[DefaultLocalizeValue("Комбинированный")]
		Комбинированный,

		[DefaultLocalizeValue("Указатель")]
		Указатель,

		[DefaultLocalizeValue("Резервированный источник питания")]
		РезервированныйИсточникПитания,

		[DefaultLocalizeValue("Источник бесперебойного питания")]
		ИсточникБесперебойногоПитания,

		[DefaultLocalizeValue("Источники питания и боксы")]
		ИсточникиПитанияИБоксы,

		[DefaultLocalizeValue("Аккумуляторные батареи")]
		АккумуляторныеБатареи,

		[DefaultLocalizeValue("Бокс")]
		Бокс,

		/// <summary>
		/// Units follow a comma: "А" for current and "А*ч" for capacity. The asterisk in the text
		/// becomes an underscore in the names.
		/// </summary>
		[DefaultLocalizeValue("Номинальный выходной ток, А")]
		НоминальныйВыходнойТок_А,

		[DefaultLocalizeValue("Рекомендуемая емкость, А*ч")]
		РекомендуемаяЕмкость_А_ч,

		[DefaultLocalizeValue("Емкость, А*ч")]
		Емкость_А_ч,

		[DefaultLocalizeValue("Полная емкость, А*ч")]
		ПолнаяЕмкость_А_ч,

		[DefaultLocalizeValue("Емкость с учетом подключенных боксов с АКБ, А*ч")]
		ЕмкостьСУчетомБоксов_А_ч,

		/// <summary>
		/// {0} sits between "Емкость" and the comma. With "2" it reads "Емкость 2, А*ч".
		/// </summary>
		[DefaultLocalizeValue("Емкость {0}, А*ч")]
		Емкость_0_А_ч,

		/// <summary>
		/// The access-control group runs from here to Доводчик. The singular reader and button
		/// labels СчитывательНаВход, СчитывательНаВыход and КнопкаНаВыход appear later as separate
		/// keys.
		/// </summary>
		[DefaultLocalizeValue("Система контроля управлением доступа")]
		СистемаКонтроляУправлениемДоступа,

		[DefaultLocalizeValue("Тип оборудования СКУД")]
		ТипОборудованияСКУД,

		[DefaultLocalizeValue("Считыватели на вход")]
		СчитывателиНаВход,

		[DefaultLocalizeValue("Считыватели на выход")]
		СчитывателиНаВыход,

		[DefaultLocalizeValue("Кнопки на выход")]
		КнопкиНаВыход,

		[DefaultLocalizeValue("Замок")]
		Замок,

		[DefaultLocalizeValue("Доводчик")]
		Доводчик,

		[DefaultLocalizeValue("Типы устройств для подключения")]
		ТипыУстройствДляПодключения,

		[DefaultLocalizeValue("Типы")]
		Типы,

		/// <summary>
		/// Охранный, Пожарный, Технологический, Оповещение and Пользовательский follow the heading
		/// Типы. Оповещение is a noun, unlike the adjectives around it.
		/// </summary>
		[DefaultLocalizeValue("Охранный")]
		Охранный,

		[DefaultLocalizeValue("Пожарный")]
		Пожарный,

		[DefaultLocalizeValue("Технологический")]
		Технологический,

		[DefaultLocalizeValue("Оповещение")]
		Оповещение,

		[DefaultLocalizeValue("Пользовательский")]
		Пользовательский,

		[DefaultLocalizeValue("Типы интерфейсов")]
		ТипыИнтерфейсов,

		[DefaultLocalizeValue("Тип интерфейса")]
		ТипИнтерфейса,

		[DefaultLocalizeValue("Типы подключений")]
		ТипыПодключений,

		/// <summary>
		/// This is an action label, while ПараметрыПодключения and ТипПодключения below are field
		/// labels. None of them take placeholders.
		/// </summary>
		[DefaultLocalizeValue("Добавить тип подключения")]
		ДобавитьТипПодключения,

		[DefaultLocalizeValue("Параметры подключения")]
		ПараметрыПодключения,

		[DefaultLocalizeValue("Тип подключения")]
		ТипПодключения,

		[DefaultLocalizeValue("Среда передачи данных")]
		СредаПередачиДанных,

		[DefaultLocalizeValue("Тип подключения АКБ")]
		ТипПодключенияАКБ,

		[DefaultLocalizeValue("Тип шлейфа")]
		ТипШлейфа,

		[DefaultLocalizeValue("Параметры шлейфа")]
		ПараметрыШлейфа,

		[DefaultLocalizeValue("Параметры порта")]
		ПараметрыПорта,

		[DefaultLocalizeValue("Сквозная адресация всех устройств")]
		СквознаяАдресацияВсехУстройств,

		/// <summary>
		/// The name says ТопологияШлейфа but the text is just "Топология".
		/// LabelLinkSlotTopologyType in the last block has the same text and is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Топология")]
		ТопологияШлейфа,

		/// <summary>
		/// Первый and Последний sit between the two range headings. Their position only gives them
		/// their numbers and does not bind them to either range.
		/// </summary>
		[DefaultLocalizeValue("Первый")]
		Первый,

		[DefaultLocalizeValue("Диапазон адресов для извещателей")]
		ДиапазонАдресовДляИзвещателей,

		[DefaultLocalizeValue("Последний")]
		Последний,

		[DefaultLocalizeValue("Диапазон адресов для устройств")]
		ДиапазонАдресовДляУстройств,

		/// <summary>
		/// TextCurrent in the last block has the same text "Ток, мА" and is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Ток, мА")]
		Ток_МА,

		[DefaultLocalizeValue("Назначение электропитания")]
		НазначениеЭлектропитания,

		[DefaultLocalizeValue("Вводы электропитания")]
		ВводыЭлектропитания,

		[DefaultLocalizeValue("Выводы электропитания")]
		ВыводыЭлектропитания,

		[DefaultLocalizeValue("Реле (Переключатели)")]
		Реле_Переключатели_,

		/// <summary>
		/// The "[IN]" and "[OUT]" tags in square brackets are part of the texts. The names keep
		/// them as _IN_ and _OUT_ at the start.
		/// </summary>
		[DefaultLocalizeValue("[IN] Ввод питания")]
		_IN_ВводПитания,

		[DefaultLocalizeValue("[OUT] Вывод питания")]
		_OUT_ВыводПитания,

		[DefaultLocalizeValue("Интерфейс")]
		Интерфейс,

		/// <summary>
		/// DbCategoryBus in the last block also has the text "Шина". A translation given for one
		/// key does not fill the other.
		/// </summary>
		[DefaultLocalizeValue("Шина")]
		Шина,

		[DefaultLocalizeValue("Кольцо")]
		Кольцо,

		[DefaultLocalizeValue("Объективы")]
		Объективы,

		[DefaultLocalizeValue("Камеры")]
		Камеры,

		[DefaultLocalizeValue("Комплектация камеры")]
		КомплектацияКамеры,

		[DefaultLocalizeValue("Фокусное расстояние, мм")]
		ФокусноеРасстояние_Мм,

		/// <summary>
		/// The underscore after Минимальное in this name, and after Максимальное in the next, has
		/// no punctuation in the text to match it. The names must still be written exactly as they
		/// are.
		/// </summary>
		[DefaultLocalizeValue("Минимальное фокусное расстояние, мм")]
		Минимальное_ФокусноеРасстояние_Мм,

		[DefaultLocalizeValue("Максимальное фокусное расстояние, мм")]
		Максимальное_ФокусноеРасстояние_Мм,

		[DefaultLocalizeValue("Максимальная потребляемая мощность, Вт")]
		МаксимальнаяПотребляемаяМощность_Вт,

		/// <summary>
		/// Only the comma after "Ток" and the unit "А" appear as underscores in the name. The
		/// abbreviation РИП is kept as it is.
		/// </summary>
		[DefaultLocalizeValue("Ток, потребляемый от РИП, А")]
		Ток_ПотребляемыйОтРИП_А,

		[DefaultLocalizeValue("Мультиплексоры")]
		Мультиплексоры,

		[DefaultLocalizeValue("Квадраторы")]
		Квадраторы,

		[DefaultLocalizeValue("Видеоразветвители")]
		Видеоразветвители,

		/// <summary>
		/// The " + " in the text becomes a single underscore in the name, giving Камера_Объектив.
		/// </summary>
		[DefaultLocalizeValue("Камера + Объектив")]
		Камера_Объектив,

		[DefaultLocalizeValue("Моноблок")]
		Моноблок,

		[DefaultLocalizeValue("Видеоразветвитель")]
		Видеоразветвитель,

		[DefaultLocalizeValue("Квадратор")]
		Квадратор,

		[DefaultLocalizeValue("Пользовательский тип")]
		ПользовательскийТип,

		/// <summary>
		/// Неадресный, Адресный, ИнформационнаяЛиния and Адресно_аналоговый are the four addressing
		/// labels. Адресность earlier is the heading text for this choice.
		/// </summary>
		[DefaultLocalizeValue("Неадресный")]
		Неадресный,

		[DefaultLocalizeValue("Адресный")]
		Адресный,

		[DefaultLocalizeValue("Информационная линия")]
		ИнформационнаяЛиния,

		[DefaultLocalizeValue("Адресно-аналоговый")]
		Адресно_аналоговый,

		[DefaultLocalizeValue("Устройство защиты от КЗ")]
		УстройствоЗащитыОтКЗ,

		[DefaultLocalizeValue("Распаечная коробка")]
		РаспаечнаяКоробка,

		[DefaultLocalizeValue("Релейный модуль")]
		РелейныйМодуль,

		[DefaultLocalizeValue("Модуль управления")]
		МодульУправления,

		[DefaultLocalizeValue("Модуль пуска")]
		МодульПуска,

		[DefaultLocalizeValue("Адресный модуль")]
		АдресныйМодуль,

		/// <summary>
		/// These singular device-type labels follow the order of the plural list above, from
		/// КонтроллерыШлейфаСигнализации on.
		/// </summary>
		[DefaultLocalizeValue("Контроллер шлейфа сигнализации")]
		КонтроллерШлейфаСигнализации,

		[DefaultLocalizeValue("Контроллер адресно-аналогового шлейфа")]
		КонтроллерАдресно_аналоговогоШлейфа,

		[DefaultLocalizeValue("Контроллер исполнительных устройств")]
		КонтроллерИсполнительныхУстройств,

		[DefaultLocalizeValue("Пульт управления")]
		ПультУправления,

		[DefaultLocalizeValue("Индикаторная панель")]
		ИндикаторнаяПанель,

		[DefaultLocalizeValue("Преобразователь интерфейсов")]
		ПреобразовательИнтерфейсов,

		[DefaultLocalizeValue("Адресный расширитель")]
		АдресныйРасширитель,

		[DefaultLocalizeValue("Шифроустройство")]
		Шифроустройство,

		[DefaultLocalizeValue("Дешифратор")]
		Дешифратор,

		[DefaultLocalizeValue("Усилитель звука")]
		УсилительЗвука,

		[DefaultLocalizeValue("Турникет")]
		Турникет,

		[DefaultLocalizeValue("Механизм опускания лифтов")]
		МеханизмОпусканияЛифтов,

		[DefaultLocalizeValue("Механизм подачи воды и газа при пожаре")]
		МеханизмПодачиВодыИГазаПриПожаре,

		[DefaultLocalizeValue("Клапан дымоудаления")]
		КлапанДымоудаления,

		[DefaultLocalizeValue("Клапан огнезадерживающий")]
		КлапанОгнезадерживающий,

		[DefaultLocalizeValue("Клапан обратный")]
		КлапанОбратный,

		[DefaultLocalizeValue("Привод")]
		Привод,

		[DefaultLocalizeValue("Считыватель на вход")]
		СчитывательНаВход,

		[DefaultLocalizeValue("Считыватель на выход")]
		СчитывательНаВыход,

		[DefaultLocalizeValue("Кнопка на выход")]
		КнопкаНаВыход,

		/// <summary>
		/// The contact-group actions from here to УдалитьГруппуКонтактов are plain verb phrases
		/// without placeholders.
		/// </summary>
		[DefaultLocalizeValue("Создать группу контактов")]
		СоздатьГруппуКонтактов,

		[DefaultLocalizeValue("Выбор группы контактов")]
		ВыборГруппыКонтактов,

		[DefaultLocalizeValue("Добавить группу контактов")]
		ДобавитьГруппуКонтактов,

		[DefaultLocalizeValue("Добавить обслуживаемый шлейф")]
		ДобавитьОбслуживаемыйШлейф,

		[DefaultLocalizeValue("Удалить группу контактов")]
		УдалитьГруппуКонтактов,

		[DefaultLocalizeValue("Свойство распределительной коробки")]
		СвойствоРаспределительнойКоробки,

		/// <summary>
		/// With 3 this reads "Контакт 3". The space before {0} is part of the text.
		/// </summary>
		[DefaultLocalizeValue("Контакт {0}")]
		Контакт_0_,

		/// <summary>
		/// Enum names must be unique, so these two members and СторонаA and СторонаB further down
		/// differ only in the script of their last letter, Cyrillic in one pair and Latin in the
		/// other. They look identical on screen. A reference typed with the wrong letter resolves
		/// to the other pair or does not compile.
		/// </summary>
		[DefaultLocalizeValue("Сторона А")]
		СторонаА,

		[DefaultLocalizeValue("Сторона В")]
		СторонаВ,

		[DefaultLocalizeValue("Создание новой группы контактов")]
		СозданиеНовойГруппыКонтактов,

		[DefaultLocalizeValue("Распределительная коробка")]
		РаспределительнаяКоробка,

		/// <summary>
		/// The slash in "ППК/СУ" becomes an underscore in the name. НомерППК_НомерСУ further down
		/// joins the same two numbers with a period instead.
		/// </summary>
		[DefaultLocalizeValue("Номер ППК/СУ")]
		НомерППК_СУ,

		/// <summary>
		/// The full topology texts here and their short forms БезВозврата, ВозвратВОдномКабеле and
		/// ВозвратВРазныхКабелях just below are separate keys. The star variant wraps its loop
		/// wording in parentheses.
		/// </summary>
		[DefaultLocalizeValue("Звезда. (Шлейф. Без возврата.)")]
		ЗвездаБезВозврата,

		[DefaultLocalizeValue("Шлейф. Возврат в одном кабеле.")]
		ШлейфВозвратВОдномКабеле,

		/// <summary>
		/// The name says ВРазныхКабелях while the text reads "Возврат отдельным кабелем." The short
		/// form ВозвратВРазныхКабелях below uses the "разных кабелях" wording.
		/// </summary>
		[DefaultLocalizeValue("Шлейф. Возврат отдельным кабелем.")]
		ШлейфВозвратВРазныхКабелях,

		[DefaultLocalizeValue("Без возврата")]
		БезВозврата,

		[DefaultLocalizeValue("Возврат в одном кабеле")]
		ВозвратВОдномКабеле,

		[DefaultLocalizeValue("Возврат в разных кабелях")]
		ВозвратВРазныхКабелях,

		/// <summary>
		/// ВозвратКабеля here and ВозвращатьКабель much further down are two different phrasings
		/// kept as separate keys.
		/// </summary>
		[DefaultLocalizeValue("Возврат кабеля")]
		ВозвратКабеля,

		[DefaultLocalizeValue("Тип выбора объектов")]
		ТипВыбораОбъектов,

		[DefaultLocalizeValue("Использовать совместно")]
		ИспользоватьСовместно,

		[DefaultLocalizeValue("Использовать совместно с")]
		ИспользоватьСовместноС,

		/// <summary>
		/// The plain connection point and the return connection point are separate keys, mirroring
		/// Контакты and КонтактыДляВозврата.
		/// </summary>
		[DefaultLocalizeValue("Точка подключения")]
		ТочкаПодключения,

		[DefaultLocalizeValue("Точка подключения возврата")]
		ТочкаПодключенияВозврата,

		/// <summary>
		/// Here {0} comes first, followed by " : шлейф № " with spaces around the colon and after
		/// "№". With 3 in {1} the text ends "шлейф № 3".
		/// </summary>
		[DefaultLocalizeValue("{0} : шлейф № {1}")]
		_0__Шлейф__1_,

		/// <summary>
		/// This message has no placeholder and reads the same whatever the contact count.
		/// </summary>
		[DefaultLocalizeValue("Контакты отсутствуют")]
		КонтактыОтсутствуют,

		[DefaultLocalizeValue("Сторона A")]
		СторонаA,

		[DefaultLocalizeValue("Сторона B")]
		СторонаB,

		/// <summary>
		/// The hyphen in "A-B" becomes an underscore in the name A_BСтороны.
		/// </summary>
		[DefaultLocalizeValue("A-B стороны")]
		A_BСтороны,

		/// <summary>
		/// The two object selection modes, from the plan and from a list, follow ТипВыбораОбъектов
		/// above.
		/// </summary>
		[DefaultLocalizeValue("Выбор объекта с плана")]
		ВыборОбъектаСПлана,

		[DefaultLocalizeValue("Выбор объекта со списка")]
		ВыборОбъектаСоСписка,

		[DefaultLocalizeValue("Подключенное устройство")]
		ПодключенноеУстройство,

		[DefaultLocalizeValue("Обслуживаемые шлейфы")]
		ОбслуживаемыеШлейфы,

		[DefaultLocalizeValue("Обслуживаемое подключение")]
		ОбслуживаемоеПодключение,

		[DefaultLocalizeValue("Выбор обслуживаемого подключения")]
		ВыборОбслуживаемогоПодключения,

		/// <summary>
		/// Объектив, Видеокамера and Видеокамеры here are separate keys from the plural Объективы
		/// and Камеры earlier in the video group.
		/// </summary>
		[DefaultLocalizeValue("Объектив")]
		Объектив,

		[DefaultLocalizeValue("Видеонаблюдение")]
		Видеонаблюдение,

		[DefaultLocalizeValue("Видеокамера")]
		Видеокамера,

		[DefaultLocalizeValue("Номер видеоустройства")]
		НомерВидеоустройства,

		[DefaultLocalizeValue("Видеокамеры")]
		Видеокамеры,

		[DefaultLocalizeValue("Оборудование видеонаблюдения")]
		ОборудованиеВидеонаблюдения,

		[DefaultLocalizeValue("Извещатели")]
		Извещатели,

		[DefaultLocalizeValue("Защищаемый объект")]
		ЗащищаемыйОбъект,

		/// <summary>
		/// A period joins the two numbers with no space. With ППК 1 and СУ 2 a caller's value would
		/// then look like "1.2", but the text itself is only the heading.
		/// </summary>
		[DefaultLocalizeValue("Номер ППК.Номер СУ")]
		НомерППК_НомерСУ,

		[DefaultLocalizeValue("Приборы приемно-контрольные")]
		ПриборыПриемно_контрольные,

		[DefaultLocalizeValue("Расчет тока потребления")]
		РасчетТокаПотребления,

		/// <summary>
		/// The symbols "(Iд)" and "(Iп)" lead these texts and become _Iд_ and _Iп_ at the start of
		/// the names.
		/// </summary>
		[DefaultLocalizeValue("(Iд) Ток потребления в дежурном режиме, мА")]
		_Iд_ТокПотребленияВДежурномРежиме_МА,

		[DefaultLocalizeValue("(Iп) Ток потребления в тревожном режиме, мА")]
		_Iп_ТокПотребленияВПожарномРежиме_МА,

		/// <summary>
		/// This has the same default text as ПорядковыйНомерВШлейфе and is a separate key from it.
		/// </summary>
		[DefaultLocalizeValue("Порядковый номер в шлейфе")]
		НомерВШлейфе,

		/// <summary>
		/// ЗадатьАдресВручную and АдресУстройства are a checkbox-style label and a field label.
		/// Neither takes a placeholder.
		/// </summary>
		[DefaultLocalizeValue("Задать адрес вручную")]
		ЗадатьАдресВручную,

		[DefaultLocalizeValue("Адрес устройства")]
		АдресУстройства,

		[DefaultLocalizeValue("Оборудование ОПС")]
		ОборудованиеОПС,

		/// <summary>
		/// The leading space and dash are part of the value. With 3 it reads " - (3 устройств
		/// подключено)". The noun form is fixed and does not change with the count.
		/// </summary>
		[DefaultLocalizeValue(" - ({0} устройств подключено)")]
		___0_УстройствПодключено_,

		[DefaultLocalizeValue("Устройство ОПС")]
		УстройствоОПС,

		/// <summary>
		/// The "DEBUG: " prefix is part of the default text and appears wherever the key is shown
		/// without a translation.
		/// </summary>
		[DefaultLocalizeValue("DEBUG: Номер в шлейфе")]
		DEBUG_НомерВШлейфе,

		[DefaultLocalizeValue("Многобуквенный код")]
		МногобуквенныйКод,

		[DefaultLocalizeValue("Индивидуальный код")]
		ИндивидуальныйКод,

		/// <summary>
		/// The parentheses and square brackets are part of the text. In the name each becomes an
		/// underscore.
		/// </summary>
		[DefaultLocalizeValue("Высота установки (мм) [Выноска]")]
		ВысотаУстановки_мм__Выноска_,

		[DefaultLocalizeValue("Маркировка устройства")]
		МаркировкаУстройства,

		/// <summary>
		/// The trailing period of this message and the "!" of Ошибка_ below appear as final
		/// underscores in their names.
		/// </summary>
		[DefaultLocalizeValue("Не удалось установить схему на план.")]
		НеУдалосьУстановитьСхемуНаПлан_,

		[DefaultLocalizeValue("Ошибка!")]
		Ошибка_,

		[DefaultLocalizeValue("Исполнительные устройства (ОПС)")]
		ИсполнительныеУстройства_ОПС_,

		[DefaultLocalizeValue("Оповещатель")]
		Оповещатель,

		/// <summary>
		/// The full notifier labels list the sound type before the light type, the reverse of
		/// Световой and Звуковой earlier.
		/// </summary>
		[DefaultLocalizeValue("Оповещатель звуковой")]
		ОповещательЗвуковой,

		[DefaultLocalizeValue("Оповещатель световой")]
		ОповещательСветовой,

		[DefaultLocalizeValue("Оповещатель речевой")]
		ОповещательРечевой,

		[DefaultLocalizeValue("Оповещатель комбинированный")]
		ОповещательКомбинированный,

		[DefaultLocalizeValue("Оповещатель указатель")]
		ОповещательУказатель,

		/// <summary>
		/// {0} is the count and is followed directly by "шт." with no space. {1} is glued to the
		/// final period, so any separator it needs must be part of the value passed in. With 4 in
		/// {0} the text up to {1} reads "Количество оповещателей в точке, N = 4шт."
		/// </summary>
		[DefaultLocalizeValue("Количество оповещателей в точке, N = {0}шт.{1}")]
		КоличествоОповещателейВТочке_N__0_шт__1_,

		/// <summary>
		/// "дБА" follows {0} with no space, so 85 gives "УЗД. Итоговый = 85дБА". The name ends in
		/// дБ, not дБА.
		/// </summary>
		[DefaultLocalizeValue("УЗД. Итоговый = {0}дБА")]
		SPL_Итоговое__0_дБ,

		[DefaultLocalizeValue("Отображать звуковую зону")]
		ОтображатьЗвуковуюЗону,

		[DefaultLocalizeValue("Отображать зону защиты")]
		ОтображатьЗонуЗащиты,

		[DefaultLocalizeValue("Количеcтво оповещателей в точке, N")]
		КоличеcтвоОповещателейВТочке_N,

		/// <summary>
		/// The count symbol N comes first here and last in КоличеcтвоОповещателейВТочке_N above.
		/// The two orderings are separate keys.
		/// </summary>
		[DefaultLocalizeValue("N, число оповещателей в точке")]
		N_ЧислоОповещателейВТочке,

		/// <summary>
		/// "Pуст" is the symbol for installed power, and it is placed first as in the other
		/// symbol-prefixed labels.
		/// </summary>
		[DefaultLocalizeValue("Pуст, Установленная мощность, Вт")]
		Pуст_УстановленнаяМощность_Вт,

		/// <summary>
		/// "\n" is a line break, so the range sentence appears on a second line. {0} is the lower
		/// bound and {1} the upper bound. With 1 and 10 the second line reads "Допустимые значения
		/// лежат в интервале от 1 до 10".
		/// </summary>
		[DefaultLocalizeValue("Выставленная мощность одного оповещателя, Вт.\nДопустимые значения лежат в интервале от {0} до {1}")]
		ВыставленнаяМощностьОдногоОповещателя_Вт_ДопустимыеЗначенияЛежатВИнтервалеОт_0_До_1_,

		[DefaultLocalizeValue("УЗД(1Вт/м, N.дин), Суммарный УЗД динамиков, дБ (1000Гц)")]
		SPL_1Вт_м_N_дин__СуммарныйУровеньЗвукаДинамиков_ДБ,

		[DefaultLocalizeValue("УЗД(1Вт/м, N.дин), Суммарный УЗД динамиков, дБ (500Гц)")]
		SPL_1Вт_м_N_дин__СуммарныйУровеньЗвукаДинамиков_ДБ_500Гц,

		[DefaultLocalizeValue("УЗД(1Вт/м, N.дин), Суммарный УЗД динамиков, дБ (2000Гц)")]
		SPL_1Вт_м_N_дин__СуммарныйУровеньЗвукаДинамиков_ДБ_2000Гц,

		[DefaultLocalizeValue("УЗД(1Вт/м, N.дин), Суммарный УЗД динамиков, дБ (4000Гц)")]
		SPL_1Вт_м_N_дин__СуммарныйУровеньЗвукаДинамиков_ДБ_4000Гц,

		/// <summary>
		/// This and SPL_1Вт_м_N_дин_ below are the shorter forms of the summed sound-level labels.
		/// They have no frequency in either name or text.
		/// </summary>
		[DefaultLocalizeValue("Суммарный УЗД динамиков, УЗД(1Вт/м, N.дин)")]
		СуммарныйУровеньЗвукаДинамиков_SPL_1Вт_м_N_дин_,

		[DefaultLocalizeValue("УЗД(1Вт/м, N.дин)")]
		SPL_1Вт_м_N_дин_,

		[DefaultLocalizeValue("УЗД(max), Максимальный УЗД динамиков, дБА (1000Гц)")]
		SPL_max__МаксимальныйУровеньЗвукаДинамиков_ДБ,

		[DefaultLocalizeValue("УЗД(max), Максимальный УЗД динамиков, дБА (500Гц)")]
		SPL_max__МаксимальныйУровеньЗвукаДинамиков_ДБ_500Гц,

		[DefaultLocalizeValue("УЗД(max), Максимальный УЗД динамиков, дБА (2000Гц)")]
		SPL_max__МаксимальныйУровеньЗвукаДинамиков_ДБ_2000Гц,

		[DefaultLocalizeValue("УЗД(max), Максимальный УЗД динамиков, дБА (4000Гц)")]
		SPL_max__МаксимальныйУровеньЗвукаДинамиков_ДБ_4000Гц,

		/// <summary>
		/// The secondary-source labels from here to ШиринаЗоныВторичногоИсточникаЗвука name the
		/// values of one calculation chain. Only their wording is kept here.
		/// </summary>
		[DefaultLocalizeValue("Расчетный УЗД от первичных источников, дБ")]
		РасчетныйУровеньЗвукаОтПервичныхИсточников_ДБ,

		[DefaultLocalizeValue("Затухание дБ")]
		Затухание_ДБ,

		[DefaultLocalizeValue("УЗД вторичного источника, дБ")]
		УровеньЗвукаВторичногоИсточника_ДБ,

		[DefaultLocalizeValue("Разность между Расчетным УЗД от первичных источников и Затуханием")]
		РазностьМеждуРасчетнымУровнемЗвукаОтПервичныхИсточниковИЗатуханием,

		/// <summary>
		/// The unit "(мм)" sits in the middle of this text rather than at the end after a comma,
		/// unlike most labels here.
		/// </summary>
		[DefaultLocalizeValue("Ширина зоны (мм) вторичного источника звука")]
		ШиринаЗоныВторичногоИсточникаЗвука,

		[DefaultLocalizeValue("УЗД динамиков, в точке установки, дБА")]
		УровеньЗвукаДинамиков_ВТочкеУстановки_ДБ,

		[DefaultLocalizeValue("УЗД(3м), УЗД динамиков на 3м, дБА (1000Гц)")]
		SPL_3м__УровеньЗвукаДинамиковНа3м_ДБ,

		[DefaultLocalizeValue("УЗД(3м), УЗД динамиков на 3м, дБА (500Гц)")]
		SPL_3м__УровеньЗвукаДинамиковНа3м_ДБ_500Гц,

		[DefaultLocalizeValue("УЗД(3м), УЗД динамиков на 3м, дБА (2000Гц)")]
		SPL_3м__УровеньЗвукаДинамиковНа3м_ДБ_2000Гц,

		[DefaultLocalizeValue("УЗД(3м), УЗД динамиков на 3м, дБА (4000Гц)")]
		SPL_3м__УровеньЗвукаДинамиковНа3м_ДБ_4000Гц,

		[DefaultLocalizeValue("Выставленная мощность оповещателей в точке, Вт")]
		ВыставленнаяМощностьОповещателейВТочке_Вт,

		/// <summary>
		/// This is the short form of the 3 m labels above, with no frequency and no unit.
		/// </summary>
		[DefaultLocalizeValue("УЗД(3м)")]
		SPL_3м_,

		/// <summary>
		/// "L" appears both as a symbol prefix and inside "L-отрезка". In the name the hyphen
		/// becomes an underscore.
		/// </summary>
		[DefaultLocalizeValue("L, Длина L-отрезка, м")]
		L_ДлинаL_отрезка_М,

		[DefaultLocalizeValue("УЗД(L), УЗД динамиков в контрольной точке, дБА (1000Гц)")]
		SPL_L__УровеньЗвукаДинамиковВКонтрольнойТочке_ДБ,

		[DefaultLocalizeValue("УЗД(L), УЗД динамиков в контрольной точке, дБА (500Гц)")]
		SPL_L__УровеньЗвукаДинамиковВКонтрольнойТочке_ДБ_500Гц,

		[DefaultLocalizeValue("УЗД(L), УЗД динамиков в контрольной точке, дБА (2000Гц)")]
		SPL_L__УровеньЗвукаДинамиковВКонтрольнойТочке_ДБ_2000Гц,

		[DefaultLocalizeValue("УЗД(L), УЗД динамиков в контрольной точке, дБА (4000Гц)")]
		SPL_L__УровеньЗвукаДинамиковВКонтрольнойТочке_ДБ_4000Гц,

		/// <summary>
		/// The slash in "Uл/Uном" becomes an underscore in the name. Uл_Uном below is the short
		/// form, and Uл_НапряжениеНаОповещателе... above holds the two definitions.
		/// </summary>
		[DefaultLocalizeValue("Uл/Uном, Падение напряжения на оповещателе, В")]
		Uл_Uном_ПадениеНапряженияНаОповещателе_В,

		/// <summary>
		/// "\n" puts the definition of Uном on its own line below the definition of Uл.
		/// </summary>
		[DefaultLocalizeValue("Uл - напряжение на оповещателе с учетом падения напряжения, В\nUном - номинальное напряжение сети")]
		Uл_НапряжениеНаОповещателеСУчетомПаденияНапряжения_ВUном_НоминальноеНапряжениеСети,

		[DefaultLocalizeValue("Uл/Uном")]
		Uл_Uном,

		/// <summary>
		/// These two labels hold the same content in two word orders, with the symbol first or
		/// last. They are separate keys.
		/// </summary>
		[DefaultLocalizeValue("УЗД(U), Потеря УЗД при падении напряжения на линии, дБ")]
		SPL_U__ПотеряУровняЗвукаПриПаденииНапряженияНаЛинии_ДБ,

		[DefaultLocalizeValue("Потеря УЗД при падении напряжения на линии, УЗД(U), дБ")]
		ПотеряУровняЗвукаПриПаденииНапряженияНаЛинии_SPL_U__ДБ,

		[DefaultLocalizeValue("УЗД, Итоговый уровень шума в контрольной точке, дБА")]
		SPL_ИтоговыйУровеньШумаВКонтрольнойТочке_ДБ,

		/// <summary>
		/// "УЗД. Итог." is the abbreviated form of the label above. Its two periods map to
		/// underscores in SPL_Итог_.
		/// </summary>
		[DefaultLocalizeValue("УЗД. Итог.")]
		SPL_Итог_,

		/// <summary>
		/// The sound-zone actions from here to УказатьПервичныеИсточникиЗвука are verb phrases for
		/// manual reference-segment and source selection.
		/// </summary>
		[DefaultLocalizeValue("Ручная привязка опорного отрезка")]
		РучнаяПривязкаОпорногоОтрезка,

		[DefaultLocalizeValue("Обновить отображение звуковой зоны")]
		ОбновитьОтображениеЗвуковойЗоны,

		[DefaultLocalizeValue("Указать опорный отрезок")]
		УказатьОпорныйОтрезок,

		[DefaultLocalizeValue("Указать первичные источники звука")]
		УказатьПервичныеИсточникиЗвука,

		[DefaultLocalizeValue("Вывод")]
		Вывод,

		/// <summary>
		/// With "X" in {0} this reads "БД: X". The plain БД key near the end of the file holds the
		/// same abbreviation without a placeholder.
		/// </summary>
		[DefaultLocalizeValue("БД: {0}")]
		БД__0_,

		/// <summary>
		/// This has the same default text as Подключен__0_ near the top. The trailing 0 in the name
		/// only keeps the two identifiers distinct. They are separate keys, so a translation given
		/// for one does not fill the other.
		/// </summary>
		[DefaultLocalizeValue("Подключен: {0}")]
		Подключен__0_0,

		/// <summary>
		/// {0} sits between the fixed wording and the unit "A*ч". The number appears exactly as the
		/// caller formats it, so the decimal separator depends on that formatting.
		/// </summary>
		[DefaultLocalizeValue("Расчетная ёмкость РИП в дежурном режиме {0} A*ч")]
		РасчетнаяЁмкостьРИПВДежурномРежиме_0_A_ч,

		/// <summary>
		/// This is the alarm-mode counterpart of the duty-mode capacity text above, with the same
		/// placement of {0} before "A*ч".
		/// </summary>
		[DefaultLocalizeValue("Расчетная ёмкость РИП в тревожном режиме {0} A*ч")]
		РасчетнаяЁмкостьРИПВРежиме_Пожар__0_A_ч,

		/// <summary>
		/// With 120 this reads "Ток потребления в дежурном режиме 120 мА". The number is placed as
		/// given, with no comma before it.
		/// </summary>
		[DefaultLocalizeValue("Ток потребления в дежурном режиме {0} мА")]
		ТокПотребленияВДежурномРежиме_0_МА,

		[DefaultLocalizeValue("Ток потребления в тревожном режиме {0} мА")]
		ТокПотребленияВПожарномРежиме_0_МА,

		[DefaultLocalizeValue("Номер РИП")]
		НомерРИП,

		[DefaultLocalizeValue("Коэффициент запаса емкости")]
		КоэффициентЗапасаЕмкости,

		/// <summary>
		/// These capacity labels put the unit after a comma and have no placeholder. The {0} texts
		/// above embed the value instead.
		/// </summary>
		[DefaultLocalizeValue("Расчетная ёмкость РИП в дежурном режиме, A*ч")]
		РасчетнаяЁмкостьРИПВДежурномРежиме_A_ч,

		[DefaultLocalizeValue("Расчетная ёмкость РИП в тревожном режиме, A*ч")]
		РасчетнаяЁмкостьРИПВРежиме_Пожар__A_ч,

		[DefaultLocalizeValue("Ток потребления в тревожном режиме, мА")]
		ТокПотребленияВПожарномРежиме_МА,

		/// <summary>
		/// There is no space after the comma before "ч" here, while the duty-mode label below has
		/// ", ч". The two texts therefore differ by more than the mode word.
		/// </summary>
		[DefaultLocalizeValue("Время работы РИП в тревожном режиме,ч")]
		ВремяРаботыРИПВРежиме_Пожар__ч,

		[DefaultLocalizeValue("Время работы РИП в дежурном режиме, ч")]
		ВремяРаботыРИПВДежурномРежиме_Ч,

		[DefaultLocalizeValue("РИП")]
		РИП,

		[DefaultLocalizeValue("Знаки пожарной безопасности")]
		ЗнакиПожарнойБезопасности,

		[DefaultLocalizeValue("Резервный источник питания")]
		РезервныйИсточникПитания,

		/// <summary>
		/// ИП is the abbreviated label. ИзвещательПожарныйТочечный, ПожарныйИзвещатель and the
		/// plural ПожарныеИзвещатели are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Извещатель пожарный точечный")]
		ИзвещательПожарныйТочечный,

		[DefaultLocalizeValue("ИП")]
		ИП,

		[DefaultLocalizeValue("Ручной пожарный извещатель")]
		РучнойПожарныйИзвещатель,

		[DefaultLocalizeValue("Пожарный извещатель")]
		ПожарныйИзвещатель,

		[DefaultLocalizeValue("Пожарные извещатели")]
		ПожарныеИзвещатели,

		[DefaultLocalizeValue("Базовое основание")]
		БазовоеОснование,

		[DefaultLocalizeValue("Базовые основания")]
		БазовыеОснования,

		/// <summary>
		/// The ": (ОПС)" suffix is part of the text. The same suffix marks the other detector
		/// labels further down that end in __ОПС_.
		/// </summary>
		[DefaultLocalizeValue("Линейный пожарный извещатель: (ОПС)")]
		ЛинейныйПожарныйИзвещатель__ОПС_,

		[DefaultLocalizeValue("Линейный извещатель")]
		ЛинейныйИзвещатель,

		[DefaultLocalizeValue("Линейный пожарный извещатель")]
		ЛинейныйПожарныйИзвещатель,

		[DefaultLocalizeValue("Линейные пожарные извещатели")]
		ЛинейныеПожарныеИзвещатели,

		[DefaultLocalizeValue("Извещатель линейный. Приемник")]
		ИзвещательЛинейный_Приемник,

		[DefaultLocalizeValue("Извещатель линейный. Излучатель")]
		ИзвещательЛинейный_Излучатель,

		/// <summary>
		/// These heights are in metres, while ВысотаУстановки_мм__Выноска_ above is in millimetres.
		/// Each unit is fixed in its own text.
		/// </summary>
		[DefaultLocalizeValue("Высота установки (нижняя гр.), м")]
		ВысотаУстановки_нижняяГр___М,

		[DefaultLocalizeValue("Высота установки (верхняя гр.), м")]
		ВысотаУстановки_верхняяГр___М,

		/// <summary>
		/// The abbreviations "Макс-ое", "расст.", "опт." and "изв-лей" are part of the text. Their
		/// hyphens and periods become underscores in the name.
		/// </summary>
		[DefaultLocalizeValue("Макс-ое расст. между опт. осями изв-лей, м")]
		Макс_оеРасст_МеждуОпт_ОсямиИзв_лей_М,

		[DefaultLocalizeValue("Макс-ое расст. от опт. оси изв-ля до стены, м")]
		Макс_оеРасст_ОтОпт_ОсиИзв_ляДоСтены_М,

		/// <summary>
		/// The single quotes around {0} are part of the text. The next message adds a quoted {1}
		/// for the value that was not found in that table.
		/// </summary>
		[DefaultLocalizeValue("В таблице '{0}' нет записей")]
		ВТаблице__0__НетЗаписей,

		/// <summary>
		/// With "A" in {0} and "7" in {1} this reads "В таблице 'A' не найдено запись со значением
		/// '7'".
		/// </summary>
		[DefaultLocalizeValue("В таблице '{0}' не найдено запись со значением '{1}'")]
		ВТаблице__0__НеНайденоЗаписьСоЗначением__1__,

		/// <summary>
		/// The names say ТаблицаКоэффициентов while the texts read "Таблица расстояний". The four
		/// keys cover point and linear detectors, each in smoke and thermal form.
		/// </summary>
		[DefaultLocalizeValue("Таблица расстояний для точечных дымовых пожарных извещателей")]
		ТаблицаКоэффициентовДляТочечныхДымовыхПожарныхИзвещателей,

		[DefaultLocalizeValue("Таблица расстояний для линейных дымовых пожарных извещателей")]
		ТаблицаКоэффициентовДляЛинейныхДымовыхПожарныхИзвещателей,

		[DefaultLocalizeValue("Таблица расстояний для точечных тепловых пожарных извещателей")]
		ТаблицаКоэффициентовДляТочечныхТепловыхПожарныхИзвещателей,

		[DefaultLocalizeValue("Таблица расстояний для линейных тепловых пожарных извещателей")]
		ТаблицаКоэффициентовДляЛинейныхТепловыхПожарныхИзвещателей,

		/// <summary>
		/// Member 0 uses the same "УЗД постоянного шума" wording for its selection label. This
		/// reference-book heading is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Справочник эквивалентного УЗД постоянного шума")]
		СправочникЭквивалентногоУЗДПостоянногоШума,

		[DefaultLocalizeValue("Частотная коррекция")]
		ЧастотнаяКоррекция,

		[DefaultLocalizeValue("Радиус зоны контроля, м")]
		РадиусЗоныКонтроля_М,

		[DefaultLocalizeValue("Охранные извещатели")]
		ОхранныеИзвещатели,

		/// <summary>
		/// These singular guard detector principles match the plural list above from Омические.
		/// Звуковой and Комбинированный are not repeated here.
		/// </summary>
		[DefaultLocalizeValue("Омический")]
		Омический,

		[DefaultLocalizeValue("Магнитоконтактный")]
		Магнитоконтактный,

		[DefaultLocalizeValue("Путевой конечный")]
		ПутевойКонечный,

		[DefaultLocalizeValue("Ударно-контактный")]
		Ударно_контактный,

		[DefaultLocalizeValue("Пьезоэлектрический")]
		Пьезоэлектрический,

		[DefaultLocalizeValue("Емкостной")]
		Емкостной,

		[DefaultLocalizeValue("Ультразвуковой")]
		Ультразвуковой,

		[DefaultLocalizeValue("Оптико-электронный активный одноблочный")]
		Оптико_электронныйАктивныйОдноблочный,

		[DefaultLocalizeValue("Оптико-электронный активный двублочный")]
		Оптико_электронныйАктивныйДвублочный,

		[DefaultLocalizeValue("Оптико-электронный пассивный объемный")]
		Оптико_электронныйПассивныйОбъемный,

		[DefaultLocalizeValue("Оптико-электронный пассивный поверхностный")]
		Оптико_электронныйПассивныйПоверхностный,

		[DefaultLocalizeValue("Оптико-электронный пассивный линейный")]
		Оптико_электронныйПассивныйЛинейный,

		[DefaultLocalizeValue("Радиоволновой одноблочный")]
		РадиоволновойОдноблочный,

		[DefaultLocalizeValue("Радиоволновой двублочный")]
		РадиоволновойДвублочный,

		[DefaultLocalizeValue("Тревожной сигнализации (ручной)")]
		ТревожнойСигнализации_ручной_,

		[DefaultLocalizeValue("Тревожной сигнализации (ножной)")]
		ТревожнойСигнализации_ножной_,

		[DefaultLocalizeValue("Электроконтактный")]
		Электроконтактный,

		/// <summary>
		/// The ": (ОПС)" form has a colon and a space. The Приемник(ОПС) and Излучатель(ОПС) texts
		/// below attach "(ОПС)" directly, with no space.
		/// </summary>
		[DefaultLocalizeValue("Извещатель оптико-электронный активный двублочный: (ОПС)")]
		ИзвещательОптико_электронныйАктивныйДвублочный__ОПС_,

		[DefaultLocalizeValue("Извещатель оптико-электронный активный двублочный")]
		ИзвещательОптико_электронныйАктивныйДвублочный,

		[DefaultLocalizeValue("Извещатели оптико-электронные активные двублочные")]
		ИзвещателиОптико_электронныеАктивныеДвублочные,

		[DefaultLocalizeValue("Извещатели охранные оптико-электронные активные двублочные")]
		ИзвещателиОхранныеОптико_электронныеАктивныеДвублочные,

		[DefaultLocalizeValue("Извещатель охранный оптико-электронный активный двублочный. Приемник(ОПС)")]
		ИзвещательОхранныйОптико_электронныйАктивныйДвублочный_Приемник_ОПС_,

		[DefaultLocalizeValue("Извещатель охранный оптико-электронный активный двублочный. Излучатель(ОПС)")]
		ИзвещательОхранныйОптико_электронныйАктивныйДвублочный_Излучатель_ОПС_,

		[DefaultLocalizeValue("Извещатель радиоволновой двублочный: (ОПС)")]
		ИзвещательРадиоволновойДвублочный__ОПС_,

		[DefaultLocalizeValue("Извещатель радиоволновой двублочный")]
		ИзвещательРадиоволновойДвублочный,

		/// <summary>
		/// The trailing 0 keeps this name distinct from РадиоволновойДвублочный above. The two
		/// values differ only in the case of their first letter.
		/// </summary>
		[DefaultLocalizeValue("радиоволновой двублочный")]
		РадиоволновойДвублочный0,

		[DefaultLocalizeValue("Извещатели радиоволновые двублочные")]
		ИзвещателиРадиоволновыеДвублочные,

		/// <summary>
		/// This text differs from the one just above only in "радиоволновое" against
		/// "радиоволновые". The two are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Извещатели радиоволновое двублочные")]
		ИзвещателиРадиоволновоеДвублочные,

		[DefaultLocalizeValue("Извещатель радиоволновой двублочный. Приемник(ОПС)")]
		ИзвещательРадиоволновойДвублочный_Приемник_ОПС_,

		[DefaultLocalizeValue("Извещатель радиоволновой двублочный. Излучатель(ОПС)")]
		ИзвещательРадиоволновойДвублочный_Излучатель_ОПС_,

		/// <summary>
		/// УсилителиЗвуковые and УсилительЗвуковой are separate from УсилителиЗвука and
		/// УсилительЗвука earlier. They use the adjective form.
		/// </summary>
		[DefaultLocalizeValue("Усилители звуковые")]
		УсилителиЗвуковые,

		[DefaultLocalizeValue("Номинальная выходная мощность, Вт")]
		НоминальнаяВыходнаяМощность_Вт,

		[DefaultLocalizeValue("Усилитель звуковой")]
		УсилительЗвуковой,

		/// <summary>
		/// "OpsSlotSocket" is the literal first word of the text, followed by a space and "(ОПС)".
		/// </summary>
		[DefaultLocalizeValue("OpsSlotSocket (ОПС)")]
		OpsSlotSocket_ОПС_,

		[DefaultLocalizeValue("Является ли шлеф адресным")]
		ЯвляетсяЛиШлефАдресным,

		/// <summary>
		/// ЗапрещенныеАдреса is the field label. The hint two members down gives the range syntax
		/// for the same field.
		/// </summary>
		[DefaultLocalizeValue("Запрещенные адреса")]
		ЗапрещенныеАдреса,

		/// <summary>
		/// The example of addresses and ranges separated by commas is display text only. The
		/// trailing space belongs to the value.
		/// </summary>
		[DefaultLocalizeValue("Поле содержит адреса/диапазоны адресов для пропуска. Пример: 1-10,15,25-40 ")]
		ПолеСодержитАдреса_диапазоныАдресовДляПропуска_Пример_1_10_15_25_40,

		[DefaultLocalizeValue("Кол-во подключенных устройств, шт.")]
		Кол_воПодключенныхУстройств_Шт_,

		[DefaultLocalizeValue("Количество подключенных устройств, шт.")]
		КоличествоПодключенныхУстройств_Шт_,

		/// <summary>
		/// The name is only ФорматНомера while the text also says "/адреса".
		/// </summary>
		[DefaultLocalizeValue("Формат порядкового номера/адреса")]
		ФорматНомера,

		[DefaultLocalizeValue("Напряжение U, В")]
		НапряжениеU_В,

		[DefaultLocalizeValue("Падение напряжения в шлейфе Uпад, В")]
		ПадениеНапряженияВШлейфеUпад_В,

		/// <summary>
		/// The "%" in the text is not allowed in an identifier, so the name ends in a double
		/// underscore.
		/// </summary>
		[DefaultLocalizeValue("Падение напряжения в шлейфе, %")]
		ПадениеНапряженияВШлейфе__,

		[DefaultLocalizeValue("Напряжение на конце шлейфа, В")]
		НапряжениеНаКонцеШлейфа_В,

		[DefaultLocalizeValue("Возвращать кабель")]
		ВозвращатьКабель,

		/// <summary>
		/// This message is a complete sentence that ends in a period. It has no placeholder, so it
		/// does not say how many devices were left out.
		/// </summary>
		[DefaultLocalizeValue("Часть приборов не подключено в адресный шлейф, т.к. в нем закончились свободные адреса.")]
		ЧастьПриборовНеПодключеноВАдресныйШлейф_Т_к_ВНемЗакончилисьСвободныеАдреса_,

		/// <summary>
		/// Filled with the value of Приемник below, this gives "Выбрать приемник".
		/// </summary>
		[DefaultLocalizeValue("Выбрать {0}")]
		Выбрать_0_,

		/// <summary>
		/// The lower-case first letters of this value and the next are part of the text.
		/// </summary>
		[DefaultLocalizeValue("приемник")]
		Приемник,

		[DefaultLocalizeValue("излучатель")]
		Излучатель,

		[DefaultLocalizeValue("В комнате нет ни одной прямоугольной области")]
		ВКомнатеНетНиОднойПрямоугольнойОбласти,

		/// <summary>
		/// This is the plural of УстройствоОкончанияШлейфа, defined much earlier as a separate key.
		/// </summary>
		[DefaultLocalizeValue("Устройства окончания шлейфа")]
		УстройстваОкончанияШлейфа,

		[DefaultLocalizeValue("Оповещатели: Ось оповещателя")]
		Оповещатели_ОсьОповещателя,

		[DefaultLocalizeValue("Оповещатели: Зона звукового оповещения")]
		Оповещатели_ЗонаЗвуковогоОповещения,

		[DefaultLocalizeValue("Оповещатели: Опорный отрезок")]
		Оповещатели_ОпорныйОтрезок,

		/// <summary>
		/// The "(фальшпотолок)" variants of the point and linear detector headings are separate
		/// keys from the plain ones.
		/// </summary>
		[DefaultLocalizeValue("Точечные пожарные извещатели")]
		ТочечныеПожарныеИзвещатели,

		[DefaultLocalizeValue("Точечные пожарные извещатели (фальшпотолок)")]
		ТочечныеПожарныеИзвещатели_фальшпотолок_,

		[DefaultLocalizeValue("Извещатель пожарный ручной")]
		ИзвещательПожарныйРучной,

		[DefaultLocalizeValue("Линейные пожарные извещатели (фальшпотолок)")]
		ЛинейныеПожарныеИзвещатели_фальшпотолок_,

		[DefaultLocalizeValue("Охранная сигнализация")]
		ОхраннаяСигнализация,

		/// <summary>
		/// "(СС)" in parentheses is part of both texts and appears as _СС_ in the names.
		/// </summary>
		[DefaultLocalizeValue("Элемент (СС)")]
		Элемент_СС_,

		[DefaultLocalizeValue("Трасса (СС)")]
		Трасса_СС_,

		/// <summary>
		/// The period after "мин." and "макс." becomes an underscore in the names.
		/// </summary>
		[DefaultLocalizeValue("По мин. нагрузке")]
		ПоМин_Нагрузке,

		[DefaultLocalizeValue("По макс. нагрузке")]
		ПоМакс_Нагрузке,

		[DefaultLocalizeValue("Дополнительные свойства помещения")]
		ДополнительныеСвойстваПомещения,

		[DefaultLocalizeValue("ЗКСПС помещения")]
		RoomFireZone,

		[DefaultLocalizeValue("Разбить приемник-передатчик")]
		РазбитьПриемник_передатчик,

		[DefaultLocalizeValue("Не задано")]
		НеЗадано,

		/// <summary>
		/// Параллельно, Последовательно and Комбинированно follow НеЗадано as connection modes. The
		/// two count labels after them cover only the parallel and serial cases.
		/// </summary>
		[DefaultLocalizeValue("Параллельно")]
		Параллельно,

		[DefaultLocalizeValue("Последовательно")]
		Последовательно,

		[DefaultLocalizeValue("Комбинированно")]
		Комбинированно,

		[DefaultLocalizeValue("Число параллельно подключеных")]
		ЧислоПараллельныхПодключений,

		[DefaultLocalizeValue("Число последовательно подключеных")]
		ЧислоПоследовательныхПодключений,

		[DefaultLocalizeValue("Шкафы")]
		Шкафы,

		/// <summary>
		/// "Шкафы 19" has a space before the number, which the name Шкафы19 drops.
		/// </summary>
		[DefaultLocalizeValue("Шкафы 19")]
		Шкафы19,

		[DefaultLocalizeValue("Проверки шкафов")]
		ПроверкиШкафов,

		/// <summary>
		/// With "X" in {0} this reads "Не удалось создать подключение с 'X'". The quotes come from
		/// the text, as in the two messages below.
		/// </summary>
		[DefaultLocalizeValue("Не удалось создать подключение с '{0}'")]
		НеУдалосьСоздатьПодключениеC_0_,

		[DefaultLocalizeValue("Тип устройства не поддерживается подключением '{0}'")]
		ТипУстройстваНеПоддерживаетсяПодключением_0_,

		[DefaultLocalizeValue("Устройство не содержит подходящих подключений типа '{0}'")]
		УстройствоНеСодержитПодходящихПодключенийТипа_0_,

		[DefaultLocalizeValue("Невозможно выполнить подключение")]
		НевозможноВыполнитьПодключение,

		/// <summary>
		/// {0} sits inside quotes in the middle of the sentence, so the value passed should be the
		/// connection name without quotes of its own.
		/// </summary>
		[DefaultLocalizeValue("Адресность подключения '{0}' не соответствует адресности подключаемого устройства")]
		АдресностьПодключения_0_НеСоответствуетАдресностиПодключаемогоУстройства,

		[DefaultLocalizeValue("Устройство не содержит доступных адресов")]
		УстройствоНеСодержитДоступныхАдресов,

		[DefaultLocalizeValue("Номер ППК/Номер СУ/Номер усилителя")]
		НомерППК_НомерСУ_НомерУсилителя,

		[DefaultLocalizeValue("Размеры матриц")]
		РазмерыМатриц,

		/// <summary>
		/// The Greek β and the degree sign are part of the text. In the name all of ", β, °"
		/// becomes the trailing underscores.
		/// </summary>
		[DefaultLocalizeValue("Угол наклона камеры β, °")]
		УголНаклонаКамеры___,

		/// <summary>
		/// "пикс./м" is abbreviated in the text, and the name shortens it further to _П_М.
		/// </summary>
		[DefaultLocalizeValue("Детализация, пикс./м")]
		Детализация_П_М,

		[DefaultLocalizeValue("Отображать зону видеонаблюдения")]
		ОтображатьЗонуВидеонаблюдения,

		/// <summary>
		/// The Greek letters and Г1, Г2, Г2к, Шгб and Шгд in these labels are the same symbols used
		/// in the "= {0}" result texts further down.
		/// </summary>
		[DefaultLocalizeValue("Горизонтальный угол обзора αг, °")]
		ГоризонтальныйУголОбзора___,

		[DefaultLocalizeValue("Вертикальный угол обзора αв, °")]
		ВертикальныйУголОбзора____,

		[DefaultLocalizeValue("Расстояние до ближней границы зоны обзора Г1, м")]
		РасстояниеДоБлижнейГраницыЗоныОбзораГ1__М,

		[DefaultLocalizeValue("Расстояние до дальней границы зоны обзора Г2 или Г2к, м")]
		РасстояниеДоДальнейГраницыЗоныОбзораГ2ИлиГ2к__М,

		[DefaultLocalizeValue("Ширина ближней границы зоны обзора Шгб, м")]
		ШиринаБлижнейГраницыЗоныОбзораШгб__М,

		[DefaultLocalizeValue("Ширина дальней границы зоны обзора Шгд, м")]
		ШиринаДальнейГраницыЗоныОбзораШгд__М,

		/// <summary>
		/// ТВЛ is the resolution unit. The matrix labels below give sizes in conventional inches
		/// and in millimetres.
		/// </summary>
		[DefaultLocalizeValue("Разрешение камеры, ТВЛ")]
		РазрешениеКамеры__ТВЛ,

		[DefaultLocalizeValue("Размеры матрицы")]
		РазмерыМатрицы,

		[DefaultLocalizeValue("Размер матрицы, условные дюймы")]
		РазмерМатрицы_УсловныеДюймы,

		[DefaultLocalizeValue("Соотношение сторон")]
		СоотношениеСторон,

		[DefaultLocalizeValue("Ширина матрицы, мм")]
		ШиринаМатрицы__Мм,

		[DefaultLocalizeValue("Высота матрицы, мм")]
		ВысотаМатрицы__Мм,

		/// <summary>
		/// These zone headings from УглыВидеонаблюдения to ЗонаУстановкиИПР name the drawn zone
		/// kinds. None take placeholders.
		/// </summary>
		[DefaultLocalizeValue("Углы видеонаблюдения")]
		УглыВидеонаблюдения,

		[DefaultLocalizeValue("Трапеция зоны обзора видеокамеры")]
		ТрапецияЗоныОбзораВидеокамеры,

		[DefaultLocalizeValue("Зона обзора видеонаблюдения")]
		ЗонаОбзораВидеонаблюдения,

		[DefaultLocalizeValue("Зона контроля извещателя")]
		ЗонаКонтроляИзвещателя,

		[DefaultLocalizeValue("Зона контроля извещателя фальшпотолока")]
		ЗонаКонтроляИзвещателяФальшпотолка,

		[DefaultLocalizeValue("Зона контроля извещателя фальшпола")]
		ЗонаКонтроляИзвещателяФальшпола,

		[DefaultLocalizeValue("Зона защиты при пожаре")]
		ЗонаЗащитыПриПожаре,

		[DefaultLocalizeValue("Зона установки ИПР")]
		ЗонаУстановкиИПР,

		/// <summary>
		/// With 30 this reads "Угол наклона камеры = 30 °", keeping the space before the degree
		/// sign. The following angle, distance and width texts use the same "= {0}" form with their
		/// own units.
		/// </summary>
		[DefaultLocalizeValue("Угол наклона камеры = {0} °")]
		УголНаклонаКамеры____0___,

		[DefaultLocalizeValue("Горизонтальный угол обзора = {0} °")]
		ГоризонтальныйУголОбзора____0___,

		[DefaultLocalizeValue("Вертикальный угол обзора = {0} °")]
		ВертикальныйУголОбзора____0___,

		[DefaultLocalizeValue("Расстояние до ближней границы зоны обзора Г1 = {0} м")]
		РасстояниеДоБлижнейГраницыЗоныОбзораГ1____0__м,

		[DefaultLocalizeValue("Расстояние до дальней границы зоны обзора Г2 или Г2к = {0} м")]
		РасстояниеДоДальнейГраницыЗоныОбзораГ2илиГ2к____0__м,

		[DefaultLocalizeValue("Ширина ближней границы зоны обзора Шгб = {0} м")]
		ШиринаБлижнейГраницыЗоныОбзораШгб____0__м,

		[DefaultLocalizeValue("Ширина дальней границы зоны обзора Шгд = {0} м")]
		ШиринаДальнейГраницыЗоныОбзораШгд____0__м,

		/// <summary>
		/// This height is in millimetres, unlike the metre distances in the "= {0} м" texts above.
		/// </summary>
		[DefaultLocalizeValue("Высота точки направления камеры, мм")]
		ВысотаТочкиНаправленияКамеры__мм,

		[DefaultLocalizeValue("Указать направление камеры")]
		УказатьНаправлениеКамеры,

		/// <summary>
		/// This is the same range sentence as the second line of the power hint above, as its own
		/// key. {0} is the lower bound and {1} the upper bound.
		/// </summary>
		[DefaultLocalizeValue("Допустимые значения лежат в интервале от {0} до {1}")]
		ДопустимыеЗначенияЛежатВИнтервалеОт_0_До_1_,

		/// <summary>
		/// The quoted field names are fixed text. They are not updated if the labels of
		/// РазмерМатрицы_УсловныеДюймы or СоотношениеСторон change.
		/// </summary>
		[DefaultLocalizeValue("Автоматически генерируется из значений полей 'Размер матрицы' и 'Соотношение сторон'")]
		АвтоматическиГенерируетсяИзЗначенийРазмерМатрицыИСоотношениеСторон,

		/// <summary>
		/// The two calculation headings differ only in "зон обзора видеокамер" against
		/// "видеонаблюдения". They are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Расчет зон обзора видеокамер")]
		РасчетЗонОбзораВидеокамер,

		[DefaultLocalizeValue("Расчет видеонаблюдения")]
		РасчетВидеонаблюдения,

		[DefaultLocalizeValue("Отчет PoE")]
		ОтчетPoE,

		/// <summary>
		/// The detection, recognition and identification distances share the unit ", м". In the
		/// names it becomes _м in lower case.
		/// </summary>
		[DefaultLocalizeValue("Дистанция обнаружения, м")]
		ДистанцияОбнаружения_м,

		[DefaultLocalizeValue("Дистанция распознавания, м")]
		ДистанцияРаспознавания_м,

		[DefaultLocalizeValue("Дистанция идентификации, м")]
		ДистанцияИдентификации_м,

		/// <summary>
		/// The accessory heading is followed by three accessory kinds, none with placeholders.
		/// </summary>
		[DefaultLocalizeValue("Аксессуары камер")]
		АксессуарыКамер,

		[DefaultLocalizeValue("Термокожух")]
		Термокожух,

		[DefaultLocalizeValue("Кронштейн")]
		Кронштейн,

		[DefaultLocalizeValue("Карта памяти")]
		КартаПамяти,

		/// <summary>
		/// {0} is followed by a space and "dwg".
		/// </summary>
		[DefaultLocalizeValue("{0} dwg")]
		_0_dwg,

		/// <summary>
		/// The cable-combining group runs from here to Подключения. ОбъединеннныйКабель and
		/// ОбъдинятьКабели must be referred to exactly as they are spelled.
		/// </summary>
		[DefaultLocalizeValue("Обозначение коробки")]
		ОбозначениеКоробки,

		[DefaultLocalizeValue("Объединеннный кабель")]
		ОбъединеннныйКабель,

		[DefaultLocalizeValue("Добавить объединение кабелей")]
		ДобавитьОбъединениеКабелей,

		[DefaultLocalizeValue("Устройство подключения")]
		УстройствоПодключения,

		/// <summary>
		/// Все and Выборочно are the two selection scopes, next to the combining option below.
		/// </summary>
		[DefaultLocalizeValue("Все")]
		Все,

		[DefaultLocalizeValue("Выборочно")]
		Выборочно,

		[DefaultLocalizeValue("Объдинять кабели")]
		ОбъдинятьКабели,

		[DefaultLocalizeValue("Подключения")]
		Подключения,

		/// <summary>
		/// AlgorithmA, AlgorithmB and AlgorithmC have one-letter texts. AlgorithmNo reads "Не
		/// устанавливать". The heading АлгоритмПринятияРешенияПожаре comes after them.
		/// </summary>
		[DefaultLocalizeValue("А")]
		AlgorithmA,

		[DefaultLocalizeValue("B")]
		AlgorithmB,

		[DefaultLocalizeValue("C")]
		AlgorithmC,

		[DefaultLocalizeValue("Не устанавливать")]
		AlgorithmNo,

		[DefaultLocalizeValue("Алгоритм принятия решения о пожаре")]
		АлгоритмПринятияРешенияПожаре,

		/// <summary>
		/// RoomZoneStructure is the heading for EntireRoomZone and CompoundRoomZone, whose texts
		/// are "Единая" and "Составная".
		/// </summary>
		[DefaultLocalizeValue("Структура ЗКСПС")]
		RoomZoneStructure,

		[DefaultLocalizeValue("Единая")]
		EntireRoomZone,

		[DefaultLocalizeValue("Составная")]
		CompoundRoomZone,

		/// <summary>
		/// ЗПЗ and ЗКСПС are abbreviation-only texts. The list headings below combine ЗКСПС with a
		/// scope.
		/// </summary>
		[DefaultLocalizeValue("ЗПЗ")]
		ЗПЗ,

		[DefaultLocalizeValue("ЗКСПС")]
		ЗКСПС,

		[DefaultLocalizeValue("Список ЗКСПС")]
		СписокЗКСПС,

		/// <summary>
		/// The _Floor and _Ceil suffixes mark the raised-floor and false-ceiling lists, matching
		/// the texts.
		/// </summary>
		[DefaultLocalizeValue("Список ЗКСПС помещения")]
		СписокЗКСПСПомещения,

		[DefaultLocalizeValue("Список ЗКСПС фальшпола")]
		СписокЗКСПС_Floor,

		[DefaultLocalizeValue("Список ЗКСПС фальшпотолка")]
		СписокЗКСПС_Ceil,

		/// <summary>
		/// Проводная and Радиоканальная are feminine while Автономный and ПассивноеОборудование
		/// between them are not. Position alone gives no grouping.
		/// </summary>
		[DefaultLocalizeValue("Проводная")]
		Проводная,

		[DefaultLocalizeValue("Автономный")]
		Автономный,

		[DefaultLocalizeValue("Пассивное оборудование")]
		ПассивноеОборудование,

		[DefaultLocalizeValue("Радиоканальная")]
		Радиоканальная,

		[DefaultLocalizeValue("Место установки")]
		МестоУстановки,

		/// <summary>
		/// Ввод is the plain word. Ввод__0___1_ earlier is the numbered form with placeholders.
		/// </summary>
		[DefaultLocalizeValue("Ввод")]
		Ввод,

		[DefaultLocalizeValue("Назначение")]
		Назначение,

		/// <summary>
		/// The slash in "ввода/вывода" has no counterpart in the names КаналВводаВывода and
		/// КаналыВводаВывода.
		/// </summary>
		[DefaultLocalizeValue("Канал ввода/вывода")]
		КаналВводаВывода,

		[DefaultLocalizeValue("Каналы ввода/вывода")]
		КаналыВводаВывода,

		[DefaultLocalizeValue("Канал №{0}: {1}")]
		Канал__0___1_,

		[DefaultLocalizeValue("Тип канала")]
		ТипКанала,

		[DefaultLocalizeValue("Тип сигнала")]
		ТипСигнала,

		/// <summary>
		/// Цифровой, Аналоговый and Дискретный are the signal types listed after ТипСигнала.
		/// </summary>
		[DefaultLocalizeValue("Цифровой")]
		Цифровой,

		[DefaultLocalizeValue("Аналоговый")]
		Аналоговый,

		[DefaultLocalizeValue("Дискретный")]
		Дискретный,

		/// <summary>
		/// The English name TwinSensorInstallMethod carries the Russian text "Установка двух
		/// извещателей".
		/// </summary>
		[DefaultLocalizeValue("Установка двух извещателей")]
		TwinSensorInstallMethod,

		/// <summary>
		/// The singular and plural pairs for video recorders and switching blocks are separate
		/// keys. VideoRecorder and CommutationBlock in the last block have English texts.
		/// </summary>
		[DefaultLocalizeValue("Видеорегистратор")]
		Видеорегистратор,

		[DefaultLocalizeValue("Видеорегистраторы")]
		Видеорегистраторы,

		[DefaultLocalizeValue("Блок коммутации")]
		БлокКоммутации,

		[DefaultLocalizeValue("Блоки коммутации")]
		БлокиКоммутации,

		[DefaultLocalizeValue("Номер ЗКСПС")]
		НомерЗКСПС,

		[DefaultLocalizeValue("Система противопожарной защиты")]
		СистемаПротивопожарнойЗащиты,

		[DefaultLocalizeValue("Количество коробок в узле")]
		КоличествоКоробокВУзле,

		/// <summary>
		/// The sound-level legend labels run from here to ВерхняяГраницаУровняЗвукаДБ. Several use
		/// only "УЗД" where the names spell out УровеньЗвука.
		/// </summary>
		[DefaultLocalizeValue("Карта УЗД")]
		КартаУровняЗвука,

		[DefaultLocalizeValue("Легенда УЗД")]
		ЛегендаУровнейЗвука,

		[DefaultLocalizeValue("УЗД: Цвета")]
		ЛегендаУровнейЗвукаЦвета,

		/// <summary>
		/// Ascending and descending are separate keys. The name of the second must be written
		/// exactly as it stands, УровниПоУбыанию.
		/// </summary>
		[DefaultLocalizeValue("Уровни (по возрастанию)")]
		УровниПоВозрастанию,

		[DefaultLocalizeValue("Уровни (по убыванию)")]
		УровниПоУбыанию,

		[DefaultLocalizeValue("Легенда: УЗД")]
		ЛегендаУровниЗвука,

		[DefaultLocalizeValue("УЗД")]
		УровниЗвука,

		/// <summary>
		/// The names end in ДБ while the texts say "дБА".
		/// </summary>
		[DefaultLocalizeValue("Нижняя граница УЗД, дБА")]
		НижняяГраницаУровняЗвукаДБ,

		[DefaultLocalizeValue("Верхняя граница УЗД, дБА")]
		ВерхняяГраницаУровняЗвукаДБ,

		/// <summary>
		/// The three grouping choices are by ЗКСПС number, by ЗПЗ and by room number.
		/// </summary>
		[DefaultLocalizeValue("По номерам ЗКСПС")]
		ПоНомерамЗКСПС,

		[DefaultLocalizeValue("По ЗПЗ")]
		ПоЗПЗ,

		[DefaultLocalizeValue("По номерам помещений")]
		ПоНомерамПомещений,

		[DefaultLocalizeValue("Установка пожарных извещателей")]
		УстановкаПожарныхИзвещателей,

		[DefaultLocalizeValue("Точность, мм")]
		ТочностьМм,

		/// <summary>
		/// The parentheses hold a second name for each principle, and ПринципРаботы below is their
		/// heading.
		/// </summary>
		[DefaultLocalizeValue("Пассивный (Механический)")]
		ПассивныйМеханический,

		[DefaultLocalizeValue("Активный (Управляемый)")]
		АктивныйУправляемый,

		[DefaultLocalizeValue("Принцип работы")]
		ПринципРаботы,

		[DefaultLocalizeValue("УДП")]
		УДП,

		/// <summary>
		/// These full "Извещатель охранный ..." names match the guard detector principles above,
		/// but the list is not in the same order.
		/// </summary>
		[DefaultLocalizeValue("Извещатель охранный емкостной")]
		ИзвещательОхранныйЕмкостной,

		[DefaultLocalizeValue("Извещатель охранный звуковой")]
		ИзвещательОхранныйЗвуковой,

		[DefaultLocalizeValue("Извещатель охранный комбинированный")]
		ИзвещательОхранныйКомбинированный,

		[DefaultLocalizeValue("Извещатель охранный электроконтактный")]
		ИзвещательОхранныйЭлектроконтактный,

		[DefaultLocalizeValue("Извещатель охранный магнитоконтактный")]
		ИзвещательОхранныйМагнитоконтактный,

		[DefaultLocalizeValue("Извещатель охранный оптико-электронный пассивный линейный")]
		ИзвещательОхранныйОптико_электронныйПассивныйЛинейный,

		[DefaultLocalizeValue("Извещатель охранный оптико-электронный пассивный объемный")]
		ИзвещательОхранныйОптико_электронныйПассивныйОбъемный,

		[DefaultLocalizeValue("Извещатель охранный оптико-электронный пассивный поверхностный")]
		ИзвещательОхранныйОптико_электронныйПассивныйПоверхностный,

		[DefaultLocalizeValue("Извещатель охранный пьезоэлектрический")]
		ИзвещательОхранныйПьезоэлектрический,

		[DefaultLocalizeValue("Извещатель охранный ручной")]
		ИзвещательОхранныйРучной,

		[DefaultLocalizeValue("Извещатель охранный ножной")]
		ИзвещательОхранныйНожной,

		[DefaultLocalizeValue("Извещатель охранный ударно-контактный")]
		ИзвещательОхранныйУдарно_контактный,

		[DefaultLocalizeValue("Извещатель охранный ультразвуковой")]
		ИзвещательОхранныйУльтразвуковой,

		[DefaultLocalizeValue("Список ЗПЗ помещения")]
		СписокЗПЗПомещения,

		/// <summary>
		/// Unidirectional and Bidirectional are the two choices under the NotifierDirectionality
		/// heading.
		/// </summary>
		[DefaultLocalizeValue("Направленность оповещателя")]
		NotifierDirectionality,

		[DefaultLocalizeValue("Однонаправленный")]
		Unidirectional,

		[DefaultLocalizeValue("Двунаправленный")]
		Bidirectional,

		/// <summary>
		/// Server, Router, Servers and Routers are the last members before the appended blocks.
		/// Anything inserted above this point renumbers all of those blocks.
		/// </summary>
		[DefaultLocalizeValue("Сервер")]
		Server,

		[DefaultLocalizeValue("Маршрутизатор")]
		Router,

		[DefaultLocalizeValue("Серверы")]
		Servers,

		[DefaultLocalizeValue("Маршрутизаторы")]
		Routers,

		// Ключи, которыми пользуются библиотеки Prisarix.OPS.Db и Prisarix.ObjectLib.ASU.Db (добавлены в конец, номера прежних не меняются)
		[DefaultLocalizeValue("Address count")]
		AddressCount,

		/// <summary>
		/// In this block the default text is largely the member name broken into words and
		/// lower-cased. Example: AnnunciatorHasKz gives "Annunciator has kz". The names and their
		/// texts must be kept in step by hand.
		/// </summary>
		[DefaultLocalizeValue("Annunciator has kz")]
		AnnunciatorHasKz,

		[DefaultLocalizeValue("Any")]
		Any,

		[DefaultLocalizeValue("Back valve")]
		BackValve,

		[DefaultLocalizeValue("Barrier")]
		Barrier,

		[DefaultLocalizeValue("Battery count")]
		BatteryCount,

		/// <summary>
		/// All-capital names such as this one come out as a single word with only its first letter
		/// capitalised, "Calculatingparameters".
		/// </summary>
		[DefaultLocalizeValue("Calculatingparameters")]
		CALCULATINGPARAMETERS,

		[DefaultLocalizeValue("Category otherproperties")]
		CATEGORY_OTHERPROPERTIES,

		/// <summary>
		/// The underscore and the digit stay where they are: Category1_ObjectLibOPSDataKits gives
		/// "Category1 object lib opsdata kits".
		/// </summary>
		[DefaultLocalizeValue("Category1 object lib opsdata kits")]
		Category1_ObjectLibOPSDataKits,

		[DefaultLocalizeValue("Category dwg db")]
		CategoryDwgDb,

		[DefaultLocalizeValue("Dbfirelinearsensor")]
		DBFIRELINEARSENSOR,

		[DefaultLocalizeValue("Dbfirepointsensor")]
		DBFIREPOINTSENSOR,

		[DefaultLocalizeValue("Dbobekt")]
		DBOBEKT,

		[DefaultLocalizeValue("Dbobektguard")]
		DBOBEKTGUARD,

		/// <summary>
		/// The members run in ordinal character order, so DBOBEKTGUARD comes before DatabaseObject,
		/// because capital letters sort before lower-case ones.
		/// </summary>
		[DefaultLocalizeValue("Database object")]
		DatabaseObject,

		[DefaultLocalizeValue("Db all range")]
		DbAllRange,

		[DefaultLocalizeValue("Db ops storage battery")]
		DbOpsStorageBattery,

		[DefaultLocalizeValue("Db ops storage battery capacity")]
		DbOpsStorageBatteryCapacity,

		[DefaultLocalizeValue("Db ops storage battery rated output current")]
		DbOpsStorageBatteryRatedOutputCurrent,

		[DefaultLocalizeValue("Db sca type name")]
		DbScaTypeName,

		[DefaultLocalizeValue("Dev annunciator address type")]
		DevAnnunciatorAddressType,

		[DefaultLocalizeValue("Dev battery")]
		DevBattery,

		[DefaultLocalizeValue("Dev sca type button")]
		DevScaTypeButton,

		[DefaultLocalizeValue("Dev sca type entrance")]
		DevScaTypeEntrance,

		[DefaultLocalizeValue("Dev sca type exit")]
		DevScaTypeExit,

		[DefaultLocalizeValue("Dev short circuit protection")]
		DevShortCircuitProtection,

		[DefaultLocalizeValue("Dev sound amplifier")]
		DevSoundAmplifier,

		[DefaultLocalizeValue("Dev system control access")]
		DevSystemControlAccess,

		[DefaultLocalizeValue("Device characteristics")]
		DeviceCharacteristics,

		[DefaultLocalizeValue("Device type kits")]
		DeviceTypeKits,

		[DefaultLocalizeValue("Device types")]
		DeviceTypes,

		[DefaultLocalizeValue("Devices")]
		Devices,

		[DefaultLocalizeValue("Door closer")]
		DoorCloser,

		[DefaultLocalizeValue("Drive")]
		Drive,

		[DefaultLocalizeValue("Duty current")]
		DutyCurrent,

		[DefaultLocalizeValue("Electric lock")]
		ElectricLock,

		[DefaultLocalizeValue("Electrical parameters")]
		ElectricalParameters,

		[DefaultLocalizeValue("Exec dev description")]
		ExecDevDescription,

		[DefaultLocalizeValue("Exec dev type")]
		ExecDevType,

		[DefaultLocalizeValue("Exec other dev type")]
		ExecOtherDevType,

		/// <summary>
		/// FIRESENSEORTYPE is spelled this way in both name and text, and code must use the name
		/// exactly as written.
		/// </summary>
		[DefaultLocalizeValue("Firesenseortype")]
		FIRESENSEORTYPE,

		[DefaultLocalizeValue("Firesensoralarmbutton")]
		FIRESENSORALARMBUTTON,

		[DefaultLocalizeValue("Firesensordistantbutton")]
		FIRESENSORDISTANTBUTTON,

		[DefaultLocalizeValue("Firesensorgas")]
		FIRESENSORGAS,

		[DefaultLocalizeValue("Firesensorsmoke")]
		FIRESENSORSMOKE,

		[DefaultLocalizeValue("Firesensorthermal")]
		FIRESENSORTHERMAL,

		[DefaultLocalizeValue("Firesensor has base")]
		FIRESENSOR_HAS_BASE,

		[DefaultLocalizeValue("Fire")]
		Fire,

		[DefaultLocalizeValue("Fire current")]
		FireCurrent,

		[DefaultLocalizeValue("Fire sensor short description")]
		FireSensorShortDescription,

		[DefaultLocalizeValue("Firestop valve")]
		FirestopValve,

		[DefaultLocalizeValue("First level valve")]
		FirstLevelValve,

		/// <summary>
		/// The GUARDANNUNCIATOR members give single-word texts, like the other all-capital names.
		/// </summary>
		[DefaultLocalizeValue("Guardannunciatoralarmfoot")]
		GUARDANNUNCIATORALARMFOOT,

		[DefaultLocalizeValue("Guardannunciatoralarmhand")]
		GUARDANNUNCIATORALARMHAND,

		[DefaultLocalizeValue("Guardannunciatorcapacitive")]
		GUARDANNUNCIATORCAPACITIVE,

		[DefaultLocalizeValue("Guardannunciatorcombined")]
		GUARDANNUNCIATORCOMBINED,

		[DefaultLocalizeValue("Guardannunciatorcontrolledvariable")]
		GUARDANNUNCIATORCONTROLLEDVARIABLE,

		[DefaultLocalizeValue("Guardannunciatordistanceaction")]
		GUARDANNUNCIATORDISTANCEACTION,

		[DefaultLocalizeValue("Guardannunciatordistanceactiondescription")]
		GUARDANNUNCIATORDISTANCEACTIONDESCRIPTION,

		[DefaultLocalizeValue("Guardannunciatorelectrocontact")]
		GUARDANNUNCIATORELECTROCONTACT,

		[DefaultLocalizeValue("Guardannunciatorendway")]
		GUARDANNUNCIATORENDWAY,

		[DefaultLocalizeValue("Guardannunciatorflame")]
		GUARDANNUNCIATORFLAME,

		[DefaultLocalizeValue("Guardannunciatorkick")]
		GUARDANNUNCIATORKICK,

		[DefaultLocalizeValue("Guardannunciatormagnet")]
		GUARDANNUNCIATORMAGNET,

		[DefaultLocalizeValue("Guardannunciatorohmic")]
		GUARDANNUNCIATOROHMIC,

		[DefaultLocalizeValue("Guardannunciatoroptoelectronicactiveoneblock")]
		GUARDANNUNCIATOROPTOELECTRONICACTIVEONEBLOCK,

		[DefaultLocalizeValue("Guardannunciatoroptoelectronicactivetwoblock")]
		GUARDANNUNCIATOROPTOELECTRONICACTIVETWOBLOCK,

		[DefaultLocalizeValue("Guardannunciatoroptoelectronicpassivelinear")]
		GUARDANNUNCIATOROPTOELECTRONICPASSIVELINEAR,

		[DefaultLocalizeValue("Guardannunciatoroptoelectronicpassivesuperficial")]
		GUARDANNUNCIATOROPTOELECTRONICPASSIVESUPERFICIAL,

		[DefaultLocalizeValue("Guardannunciatoroptoelectronicpassivevolumetric")]
		GUARDANNUNCIATOROPTOELECTRONICPASSIVEVOLUMETRIC,

		[DefaultLocalizeValue("Guardannunciatorpiezoelectric")]
		GUARDANNUNCIATORPIEZOELECTRIC,

		[DefaultLocalizeValue("Guardannunciatorradiooneblock")]
		GUARDANNUNCIATORRADIOONEBLOCK,

		[DefaultLocalizeValue("Guardannunciatorradiotwoblock")]
		GUARDANNUNCIATORRADIOTWOBLOCK,

		[DefaultLocalizeValue("Guardannunciatorsound")]
		GUARDANNUNCIATORSOUND,

		[DefaultLocalizeValue("Guardannunciatorstandalonemode")]
		GUARDANNUNCIATORSTANDALONEMODE,

		[DefaultLocalizeValue("Guardannunciatorultrasonic")]
		GUARDANNUNCIATORULTRASONIC,

		[DefaultLocalizeValue("Has kz isolation device")]
		HasKzIsolationDevice,

		[DefaultLocalizeValue("Id category items")]
		ID_CATEGORY_ITEMS,

		[DefaultLocalizeValue("Id component camera")]
		ID_COMPONENT_CAMERA,

		[DefaultLocalizeValue("Id obj camera accessories")]
		ID_OBJ_CAMERA_ACCESSORIES,

		[DefaultLocalizeValue("Id prop camera type")]
		ID_PROP_CAMERA_TYPE,

		[DefaultLocalizeValue("Id prop resolution")]
		ID_PROP_RESOLUTION,

		[DefaultLocalizeValue("Id prop videonorms matrix parameters")]
		ID_PROP_VIDEONORMS_MATRIX_PARAMETERS,

		[DefaultLocalizeValue("Id videos objectivelens")]
		ID_VIDEOS_OBJECTIVELENS,

		/// <summary>
		/// IMAXConsumed keeps its text identical to its name, unlike PMAXConsumed's neighbours that
		/// are split into words.
		/// </summary>
		[DefaultLocalizeValue("IMAXConsumed")]
		IMAXConsumed,

		[DefaultLocalizeValue("Is battery supply")]
		IsBatterySupply,

		/// <summary>
		/// K12 and K24 each have a matching Description key. The texts repeat the names with "
		/// description" added.
		/// </summary>
		[DefaultLocalizeValue("K12")]
		K12,

		[DefaultLocalizeValue("K12 description")]
		K12Description,

		[DefaultLocalizeValue("K24")]
		K24,

		[DefaultLocalizeValue("K24 description")]
		K24Description,

		[DefaultLocalizeValue("Lift sinking device ur short")]
		LiftSinkingDeviceUrShort,

		/// <summary>
		/// The Max…OfAnnunciator labels come in pairs with …Description keys, like K12 and K24
		/// above.
		/// </summary>
		[DefaultLocalizeValue("Max duty current of annunciator")]
		MaxDutyCurrentOfAnnunciator,

		[DefaultLocalizeValue("Max duty current of annunciator description")]
		MaxDutyCurrentOfAnnunciatorDescription,

		[DefaultLocalizeValue("Max fire current of annunciator")]
		MaxFireCurrentOfAnnunciator,

		[DefaultLocalizeValue("Max fire current of annunciator description")]
		MaxFireCurrentOfAnnunciatorDescription,

		[DefaultLocalizeValue("Nid max focal distanie")]
		NID_MAX_FOCAL_DISTANIE,

		[DefaultLocalizeValue("Nid min focal distance")]
		NID_MIN_FOCAL_DISTANCE,

		[DefaultLocalizeValue("Network exec dev parameters")]
		NetworkExecDevParameters,

		[DefaultLocalizeValue("Opsguardannunciator")]
		OPSGUARDANNUNCIATOR,

		[DefaultLocalizeValue("Opsguardannunciatoraddresstype")]
		OPSGUARDANNUNCIATORADDRESSTYPE,

		[DefaultLocalizeValue("Operation type")]
		OperationType,

		[DefaultLocalizeValue("Ops common device")]
		OpsCommonDevice,

		[DefaultLocalizeValue("Ops control device")]
		OpsControlDevice,

		[DefaultLocalizeValue("Ops device type")]
		OpsDeviceType,

		[DefaultLocalizeValue("Ops exec dev")]
		OpsExecDev,

		[DefaultLocalizeValue("Ops fire alarm")]
		OpsFireAlarm,

		[DefaultLocalizeValue("Ops fire alarm sensors")]
		OpsFireAlarmSensors,

		[DefaultLocalizeValue("Ops guard alarm")]
		OpsGuardAlarm,

		[DefaultLocalizeValue("Ops interface type")]
		OpsInterfaceType,

		[DefaultLocalizeValue("Ops interface type name")]
		OpsInterfaceTypeName,

		[DefaultLocalizeValue("Ops objects")]
		OpsObjects,

		[DefaultLocalizeValue("Ops power supply")]
		OpsPowerSupply,

		[DefaultLocalizeValue("Ops sound alarm")]
		OpsSoundAlarm,

		[DefaultLocalizeValue("Ops video device")]
		OpsVideoDevice,

		[DefaultLocalizeValue("Other")]
		Other,

		[DefaultLocalizeValue("Other sca type")]
		OtherScaType,

		/// <summary>
		/// This member's name and text are the same word, and references must match every letter of
		/// the name.
		/// </summary>
		[DefaultLocalizeValue("Oповеститель")]
		Oповеститель,

		[DefaultLocalizeValue("PMAXConsumed")]
		PMAXConsumed,

		[DefaultLocalizeValue("PWMName property")]
		PWMNameProperty,

		[DefaultLocalizeValue("Property name has kz isolation device")]
		PropertyName_HasKzIsolationDevice,

		[DefaultLocalizeValue("Sca")]
		SCA,

		[DefaultLocalizeValue("Scs device")]
		ScsDevice,

		[DefaultLocalizeValue("Security")]
		Security,

		[DefaultLocalizeValue("Signal")]
		Signal,

		/// <summary>
		/// The String members have texts equal to their names, so the text says nothing about the
		/// meaning. The key name is the only link to the code that uses it.
		/// </summary>
		[DefaultLocalizeValue("String104")]
		String104,

		[DefaultLocalizeValue("String105")]
		String105,

		[DefaultLocalizeValue("String106")]
		String106,

		[DefaultLocalizeValue("String107")]
		String107,

		[DefaultLocalizeValue("String108")]
		String108,

		[DefaultLocalizeValue("String109")]
		String109,

		[DefaultLocalizeValue("String110")]
		String110,

		[DefaultLocalizeValue("String111")]
		String111,

		[DefaultLocalizeValue("String112")]
		String112,

		[DefaultLocalizeValue("String113")]
		String113,

		[DefaultLocalizeValue("String114")]
		String114,

		[DefaultLocalizeValue("String119")]
		String119,

		[DefaultLocalizeValue("String124")]
		String124,

		[DefaultLocalizeValue("String125")]
		String125,

		[DefaultLocalizeValue("String129")]
		String129,

		[DefaultLocalizeValue("String242")]
		String242,

		[DefaultLocalizeValue("String243")]
		String243,

		[DefaultLocalizeValue("String244")]
		String244,

		[DefaultLocalizeValue("String245")]
		String245,

		[DefaultLocalizeValue("String246")]
		String246,

		/// <summary>
		/// Ordinal order puts String45 after String246, because '4' sorts after '2'. Inserting a
		/// new String member at its sorted place would renumber every member after it.
		/// </summary>
		[DefaultLocalizeValue("String45")]
		String45,

		[DefaultLocalizeValue("String46")]
		String46,

		[DefaultLocalizeValue("String47")]
		String47,

		[DefaultLocalizeValue("String522")]
		String522,

		[DefaultLocalizeValue("String534")]
		String534,

		[DefaultLocalizeValue("String535")]
		String535,

		[DefaultLocalizeValue("String536")]
		String536,

		[DefaultLocalizeValue("String537")]
		String537,

		[DefaultLocalizeValue("String556")]
		String556,

		[DefaultLocalizeValue("String598")]
		String598,

		[DefaultLocalizeValue("String599")]
		String599,

		[DefaultLocalizeValue("String75")]
		String75,

		[DefaultLocalizeValue("String76")]
		String76,

		[DefaultLocalizeValue("Supply duty current of annunciator")]
		SupplyDutyCurrentOfAnnunciator,

		[DefaultLocalizeValue("System type")]
		SystemType,

		[DefaultLocalizeValue("Technic")]
		Technic,

		/// <summary>
		/// The Text members also follow ordinal order, so Text258 comes before Text32. The number
		/// inside each name is part of the identifier, not a position.
		/// </summary>
		[DefaultLocalizeValue("Text123 db ops control and operation device base")]
		Text123_DbOpsControlAndOperationDeviceBase,

		[DefaultLocalizeValue("Text124 property name db control and operation device type exception")]
		Text124_PropertyNameDbControlAndOperationDeviceTypeException,

		[DefaultLocalizeValue("Text125 property name db other controller type")]
		Text125_PropertyNameDbOtherControllerType,

		[DefaultLocalizeValue("Text126 db operation module")]
		Text126_DbOperationModule,

		[DefaultLocalizeValue("Text127 db starting unit")]
		Text127_DbStartingUnit,

		[DefaultLocalizeValue("Text128 db address")]
		Text128_DbAddress,

		[DefaultLocalizeValue("Text129 db other module type")]
		Text129_DbOtherModuleType,

		[DefaultLocalizeValue("Text258 db sks controller type")]
		Text258_DbSksControllerType,

		[DefaultLocalizeValue("Text32 db ops box type name")]
		Text32_DbOpsBoxTypeName,

		[DefaultLocalizeValue("Text38 db ops box contact count")]
		Text38_DbOpsBoxContactCount,

		[DefaultLocalizeValue("Text39 db opsbox contact count description")]
		Text39_DbOPSBoxContactCountDescription,

		[DefaultLocalizeValue("Text40 db termination sums opsdevice type name")]
		Text40_DbTerminationSumsOPSDeviceTypeName,

		[DefaultLocalizeValue("Text41 db objects ops commutation device")]
		Text41_DbObjectsOpsCommutationDevice,

		[DefaultLocalizeValue("Text42 property name used address count")]
		Text42_PropertyNameUsedAddressCount,

		[DefaultLocalizeValue("Text43 db collective koroba")]
		Text43_DbCollectiveKoroba,

		[DefaultLocalizeValue("Text44 db collective szdk")]
		Text44_DbCollectiveSzdk,

		[DefaultLocalizeValue("Text46 property cat current consumption")]
		Text46_PropertyCatCurrentConsumption,

		[DefaultLocalizeValue("Text59 property name dew current")]
		Text59_PropertyNameDewCurrent,

		[DefaultLocalizeValue("Text60 property name fire current")]
		Text60_PropertyNameFireCurrent,

		[DefaultLocalizeValue("Text61 property name train supply")]
		Text61_PropertyNameTrainSupply,

		[DefaultLocalizeValue("Text schemes")]
		TextSchemes,

		[DefaultLocalizeValue("Train supply")]
		TrainSupply,

		[DefaultLocalizeValue("Turnstile")]
		Turnstile,

		/// <summary>
		/// UBLess, UBLessFor220, UBMore and UBMoreFor220 give "UBLess", "UBLess for220" and so on.
		/// The capital run stays as one word.
		/// </summary>
		[DefaultLocalizeValue("UBLess")]
		UBLess,

		[DefaultLocalizeValue("UBLess for220")]
		UBLessFor220,

		[DefaultLocalizeValue("UBMore")]
		UBMore,

		[DefaultLocalizeValue("UBMore for220")]
		UBMoreFor220,

		[DefaultLocalizeValue("Used address count")]
		UsedAddressCount,

		[DefaultLocalizeValue("Voltagerange220loweravaialbe")]
		VOLTAGERANGE220LOWERAVAIALBE,

		[DefaultLocalizeValue("Voltagerange220upperavaialbe")]
		VOLTAGERANGE220UPPERAVAIALBE,

		/// <summary>
		/// Voltage200RangeUpper and Voltage220RangeLower carry different numbers in their names,
		/// and each must be referred to exactly as spelled.
		/// </summary>
		[DefaultLocalizeValue("Voltage200 range upper")]
		Voltage200RangeUpper,

		[DefaultLocalizeValue("Voltage220 range lower")]
		Voltage220RangeLower,

		[DefaultLocalizeValue("Voltage range lower")]
		VoltageRangeLower,

		[DefaultLocalizeValue("Voltage range upper")]
		VoltageRangeUpper,

		[DefaultLocalizeValue("Water or gas supply device short")]
		WaterOrGasSupplyDeviceShort,

		/// <summary>
		/// The plain abbreviation here is a separate key from БД__0_ earlier, which adds ": {0}".
		/// </summary>
		[DefaultLocalizeValue("БД")]
		БД,

		[DefaultLocalizeValue("Верхнее gpasп")]
		ВерхнееGpasп,

		[DefaultLocalizeValue("Выходной ток")]
		ВыходнойТок,

		[DefaultLocalizeValue("Голос")]
		Голос,

		/// <summary>
		/// The split before each capital in ЕмкостьАкБ gives "Емкость ак б".
		/// </summary>
		[DefaultLocalizeValue("Емкость ак б")]
		ЕмкостьАкБ,

		[DefaultLocalizeValue("Занимаемых адресов")]
		ЗанимаемыхАдресов,

		[DefaultLocalizeValue("Запросы")]
		Запросы,

		[DefaultLocalizeValue("Звук")]
		Звук,

		[DefaultLocalizeValue("Изолятора КЗ")]
		ИзолятораКЗ,

		[DefaultLocalizeValue("Используемое количество адресов")]
		ИспользуемоеКоличествоАдресов,

		[DefaultLocalizeValue("Количество")]
		Количество,

		[DefaultLocalizeValue("Максимальный выходной ток")]
		МаксимальныйВыходнойТок,

		[DefaultLocalizeValue("Максимальный выходной ток при пожаре")]
		МаксимальныйВыходнойТокПриПожаре,

		[DefaultLocalizeValue("Минимальное потребление")]
		МинимальноеПотребление,

		[DefaultLocalizeValue("Нижнее gpasп")]
		НижнееGpasп,

		[DefaultLocalizeValue("Нормируемый совместно уровнем звука")]
		НормируемыйСовместноУровнемЗвука,

		[DefaultLocalizeValue("Пользовательский тип панели")]
		ПользовательскийТипПанели,

		[DefaultLocalizeValue("Прерывание цепи")]
		ПрерываниеЦепи,

		/// <summary>
		/// СУчетом stays as one word because С is followed directly by another capital, so the text
		/// keeps "СУчетом".
		/// </summary>
		[DefaultLocalizeValue("СУчетом включенного реле пожара")]
		СУчетомВключенногоРелеПожара,

		[DefaultLocalizeValue("СУчетом подключенных нагрузок ибатарей")]
		СУчетомПодключенныхНагрузокИБатарей,

		[DefaultLocalizeValue("Свет")]
		Свет,

		[DefaultLocalizeValue("Система после подключения")]
		СистемаПослеПодключения,

		[DefaultLocalizeValue("Тип")]
		Тип,

		[DefaultLocalizeValue("Тип крепления")]
		ТипКрепления,

		[DefaultLocalizeValue("Углы направленности")]
		УглыНаправленности,

		[DefaultLocalizeValue("Углы направленности описание")]
		УглыНаправленностиОписание,

		[DefaultLocalizeValue("Уровень звука")]
		УровеньЗвука,

		/// <summary>
		/// The frequency is attached to the word with no space, as in "Уровень звука2000". The 1000
		/// Гц form is the plain УровеньЗвука above.
		/// </summary>
		[DefaultLocalizeValue("Уровень звука2000")]
		УровеньЗвука2000,

		[DefaultLocalizeValue("Уровень звука4000")]
		УровеньЗвука4000,

		[DefaultLocalizeValue("Уровень звука500")]
		УровеньЗвука500,

		/// <summary>
		/// Cyrillic names sort after all Latin ones in ordinal order, which is why this block ends
		/// with the Cyrillic members.
		/// </summary>
		[DefaultLocalizeValue("Устройства")]
		Устройства,

		// Ключи, которыми пользуются файлы Prisarix.OPS.Db под именем OpsLocalizationDictionary
		[DefaultLocalizeValue("Access control")]
		AccessControl,

		/// <summary>
		/// This second appended block is also in ordinal order, and its texts again mirror the
		/// member names split into lower-case words.
		/// </summary>
		[DefaultLocalizeValue("Address reamer")]
		AddressReamer,

		[DefaultLocalizeValue("Commutation block")]
		CommutationBlock,

		[DefaultLocalizeValue("Control and indication devices")]
		ControlAndIndicationDevices,

		[DefaultLocalizeValue("Dashboard")]
		Dashboard,

		[DefaultLocalizeValue("Db controller type")]
		DbControllerType,

		[DefaultLocalizeValue("Db controller type decryption device")]
		DbControllerTypeDecryptionDevice,

		[DefaultLocalizeValue("Db controller type encryption device")]
		DbControllerTypeEncryptionDevice,

		[DefaultLocalizeValue("Db controller type sound amplifier")]
		DbControllerTypeSoundAmplifier,

		[DefaultLocalizeValue("Db other controller type")]
		DbOtherControllerType,

		[DefaultLocalizeValue("Electrical property")]
		ElectricalProperty,

		[DefaultLocalizeValue("Exucutive device")]
		ExucutiveDevice,

		[DefaultLocalizeValue("Implementing mechanisms text")]
		ImplementingMechanisms_Text,

		[DefaultLocalizeValue("Indicator panel")]
		IndicatorPanel,

		[DefaultLocalizeValue("Interface slave count")]
		InterfaceSlaveCount,

		/// <summary>
		/// The _Description suffix becomes " description" in the text. Each …_Description key
		/// follows its value key.
		/// </summary>
		[DefaultLocalizeValue("Interface slave count description")]
		InterfaceSlaveCount_Description,

		[DefaultLocalizeValue("Max interface cable length")]
		MaxInterfaceCableLength,

		[DefaultLocalizeValue("Max interface cable length description")]
		MaxInterfaceCableLength_Description,

		[DefaultLocalizeValue("Max pc cable length")]
		MaxPcCableLength,

		[DefaultLocalizeValue("Max pc cable length description")]
		MaxPcCableLength_Description,

		[DefaultLocalizeValue("Max printer cable length")]
		MaxPrinterCableLength,

		[DefaultLocalizeValue("Max printer cable length description")]
		MaxPrinterCableLength_Description,

		[DefaultLocalizeValue("Ops controllers")]
		OpsControllers,

		[DefaultLocalizeValue("Train of address analogous")]
		TrainOfAddressAnalogous,

		[DefaultLocalizeValue("Train of alarm")]
		TrainOfAlarm,

		[DefaultLocalizeValue("Transducer interfaces")]
		TransducerInterfaces,

		[DefaultLocalizeValue("Video recorder")]
		VideoRecorder,

		// Ключи, которые связь OPS (Prisarix.OPS.Db) берёт через using static
		[DefaultLocalizeValue("Адресные оповещатели")]
		DbCategoryAno,

		/// <summary>
		/// DbCategoryBus has the same text "Шина" as the earlier Шина member, and each needs its
		/// own translation.
		/// </summary>
		[DefaultLocalizeValue("Шина")]
		DbCategoryBus,

		/// <summary>
		/// The category texts from DbCategoryChannel to DbCategoryRangeAnn are short Russian nouns.
		/// Unlike the two blocks above, this block has Russian default text.
		/// </summary>
		[DefaultLocalizeValue("Канал")]
		DbCategoryChannel,

		[DefaultLocalizeValue("Основные")]
		DbCategoryMain,

		[DefaultLocalizeValue("Порт")]
		DbCategoryPort,

		[DefaultLocalizeValue("Диапазон адресов устройств")]
		DbCategoryRangeAddressDev,

		[DefaultLocalizeValue("Диапазон адресов оповещателей")]
		DbCategoryRangeAnn,

		[DefaultLocalizeValue("Назначение шины")]
		LabelBusPurpose,

		[DefaultLocalizeValue("Тип канала ввода-вывода")]
		LabelIoChannelType,

		/// <summary>
		/// LabelIoSignalType has the same text as ТипСигнала, and LabelLinkSlotTopologyType below
		/// has the same text as ТопологияШлейфа.
		/// </summary>
		[DefaultLocalizeValue("Тип сигнала")]
		LabelIoSignalType,

		[DefaultLocalizeValue("Способ подключения")]
		LabelLinkSlotConnectType,

		[DefaultLocalizeValue("Топология")]
		LabelLinkSlotTopologyType,

		[DefaultLocalizeValue("Тип слота")]
		LabelLinkSlotType,

		/// <summary>
		/// LabelLinkType and ObjLinkName further down both read "Тип связи" and are separate keys.
		/// </summary>
		[DefaultLocalizeValue("Тип связи")]
		LabelLinkType,

		/// <summary>
		/// LabelPowerLink and LocalizationConstTrainPower further down both read "Питание".
		/// </summary>
		[DefaultLocalizeValue("Питание")]
		LabelPowerLink,

		/// <summary>
		/// LabelRange reads "Начало диапазона" and pairs with LabelRangeEnd for the end of the
		/// range.
		/// </summary>
		[DefaultLocalizeValue("Начало диапазона")]
		LabelRange,

		[DefaultLocalizeValue("Конец диапазона")]
		LabelRangeEnd,

		[DefaultLocalizeValue("Сквозная адресация")]
		LabelThroughAddressing,

		/// <summary>
		/// These voltage bounds are a third wording of the ranges next to the Диапазон напряжений
		/// labels and the English VoltageRange members.
		/// </summary>
		[DefaultLocalizeValue("Нижняя граница напряжения, В")]
		LabelVoltageRangeLower,

		[DefaultLocalizeValue("Верхняя граница напряжения, В")]
		LabelVoltageRangeUpper,

		/// <summary>
		/// This has the same text as КоличествоАдресов in the first group and is a separate key.
		/// </summary>
		[DefaultLocalizeValue("Количество адресов")]
		LocalizationConstAddressCount,

		[DefaultLocalizeValue("Наименование")]
		LocalizationConstMain,

		/// <summary>
		/// Тип in the first appended block has the same text "Тип".
		/// </summary>
		[DefaultLocalizeValue("Тип")]
		LocalizationConstType,

		[DefaultLocalizeValue("Связи")]
		ObjLinkCategory,

		[DefaultLocalizeValue("Тип связи")]
		ObjLinkName,

		/// <summary>
		/// Ток_МА in the first group has the same text "Ток, мА".
		/// </summary>
		[DefaultLocalizeValue("Ток, мА")]
		TextCurrent,

		[DefaultLocalizeValue("Добавить тип подключаемого устройства")]
		LabelLinkAddDeviceSocketType,

		/// <summary>
		/// LocalizationConstTrainInterface and LocalizationConstDevicePort below repeat the texts
		/// of Интерфейсы and Порты in the first group.
		/// </summary>
		[DefaultLocalizeValue("Шины")]
		LocalizationConstTrainBus,

		[DefaultLocalizeValue("Интерфейсы")]
		LocalizationConstTrainInterface,

		[DefaultLocalizeValue("Порты")]
		LocalizationConstDevicePort,

		[DefaultLocalizeValue("Каналы")]
		LocalizationChannels,

		[DefaultLocalizeValue("Питание")]
		LocalizationConstTrainPower,

		/// <summary>
		/// LabelElLinkInput, LabelElLinkOutput and LabelElLinkSwitch are the three electrical link
		/// roles.
		/// </summary>
		[DefaultLocalizeValue("Вход")]
		LabelElLinkInput,

		[DefaultLocalizeValue("Выход")]
		LabelElLinkOutput,

		/// <summary>
		/// The last member has no trailing comma. A member appended after it needs a comma added
		/// here, or the enum does not compile.
		/// </summary>
		[DefaultLocalizeValue("Коммутация")]
		LabelElLinkSwitch
	}
}
