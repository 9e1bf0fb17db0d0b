/*
 * Describes a fixed set of model families for data exchange. Each sealed definition class carries
 * a FamilyDefinitionId attribute, overrides FamilyName and exposes get-only
 * IExchangePropertyDescription<T> properties. Their initializers build each description once from
 * a property id, a display name, a category name, a clarification text and, for CustomEnumValue
 * properties, a list of allowed strings. Each constructor calls the base Initialize only after
 * those initializers have run, so every description is already assigned when Initialize starts.
 * CommonFamilies creates one instance of each definition type and returns that same instance on
 * every read, so callers reach a description as CommonFamilies.X.Y.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Api.Model;
using Eldeza.CommonValueObjects;
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.Api.Common.Families;

/// <summary>
/// Holds one shared instance per family definition type, 51 in all. The members are get-only
/// auto-properties with initializers, so each instance is created during static initialization of
/// this class, before the first read of any of them, and every later read returns that same object.
/// There is no setter or reset. The definition constructors are public, so a caller that wants a
/// separate instance can create one with new.
/// </summary>
public static class CommonFamilies
{
	/// <summary>
	/// Static initializers run in the order written here, so this instance is built first. If any
	/// definition constructor in this list throws, the whole CommonFamilies type fails to
	/// initialize. Every later access to any of its properties then throws
	/// TypeInitializationException, not only access to the failing entry.
	/// </summary>
	public static ВоздуховодСтандартнаяГеометрияФитинговDefinition ВоздуховодСтандартнаяГеометрияФитингов { get; } = new();
	/// <summary>
	/// The first three entries are the fitting geometry definitions. Their summaries mark them
	/// Тип_Одиночный, while the Каталог entries are marked Тип_Каталожное. That distinction appears
	/// only in the summary text, not in any attribute or member of these classes.
	/// </summary>
	public static ВрезкаСтандартнаяГеометрияФитинговDefinition ВрезкаСтандартнаяГеометрияФитингов { get; } = new();
	public static ЗаглушкаСтандартнаяГеометрияФитинговDefinition ЗаглушкаСтандартнаяГеометрияФитингов { get; } = new();
	/// <summary>
	/// Entries are kept in alphabetical order of type name, Cyrillic included, from Воздуховод
	/// through the Каталог group to Проект. Because static initializers run top to bottom, that
	/// order is also the order in which the instances are constructed.
	/// </summary>
	public static КаталогВзрывозащитаDefinition КаталогВзрывозащита { get; } = new();
	public static КаталогВоздуховодDefinition КаталогВоздуховод { get; } = new();
	public static КаталогВыключательDefinition КаталогВыключатель { get; } = new();
	public static КаталогЗаменаОборудованияDefinition КаталогЗаменаОборудования { get; } = new();
	public static КаталогИзделиеDefinition КаталогИзделие { get; } = new();
	public static КаталогИсточникСветаСБапDefinition КаталогИсточникСветаСБап { get; } = new();
	public static КаталогКабельныйВводDefinition КаталогКабельныйВвод { get; } = new();
	public static КаталогКабельныйЛотокDefinition КаталогКабельныйЛоток { get; } = new();
	public static КаталогКлиматическоеИсполнениеDefinition КаталогКлиматическоеИсполнение { get; } = new();
	public static КаталогКоличествоЛампDefinition КаталогКоличествоЛамп { get; } = new();
	public static КаталогКоличествоЛампВАварийномРежимеDefinition КаталогКоличествоЛампВАварийномРежиме { get; } = new();
	public static КаталогКсиКлассификаторСтроительнойИнформацииDefinition КаталогКсиКлассификаторСтроительнойИнформации { get; } = new();
	public static КаталогМаксимальноеСечениеПроводникаDefinition КаталогМаксимальноеСечениеПроводника { get; } = new();
	public static КаталогМатериалDefinition КаталогМатериал { get; } = new();
	public static КаталогОбслуживаниеОборудованияDefinition КаталогОбслуживаниеОборудования { get; } = new();
	public static КаталогОсветительныйПриборСБапDefinition КаталогОсветительныйПриборСБап { get; } = new();
	public static КаталогПереключательDefinition КаталогПереключатель { get; } = new();
	public static КаталогПоверкаОборудованияDefinition КаталогПоверкаОборудования { get; } = new();
	public static КаталогПорядокТиповОборудованияВСпецификацииDefinition КаталогПорядокТиповОборудованияВСпецификации { get; } = new();
	public static КаталогПроизводительDefinition КаталогПроизводитель { get; } = new();
	public static КаталогРабочаяТемператураDefinition КаталогРабочаяТемпература { get; } = new();
	/// <summary>
	/// The four Размеры entries are separate definition types, so each is reached through its own
	/// property rather than through one shared dimensions object.
	/// </summary>
	public static КаталогРазмерыВысотаХШиринаDefinition КаталогРазмерыВысотаХШирина { get; } = new();
	public static КаталогРазмерыДиаметрDefinition КаталогРазмерыДиаметр { get; } = new();
	public static КаталогРазмерыДлинаГлубинаDefinition КаталогРазмерыДлинаГлубина { get; } = new();
	public static КаталогРазмерыУголDefinition КаталогРазмерыУгол { get; } = new();
	public static КаталогРаструбноеСоединениеDefinition КаталогРаструбноеСоединение { get; } = new();
	public static КаталогРезьбовоеСоединениеDefinition КаталогРезьбовоеСоединение { get; } = new();
	public static КаталогРозеткаDefinition КаталогРозетка { get; } = new();
	public static КаталогСпецификацияDefinition КаталогСпецификация { get; } = new();
	public static КаталогСтепеньЗащитыIkDefinition КаталогСтепеньЗащитыIk { get; } = new();
	public static КаталогСтепеньЗащитыIpDefinition КаталогСтепеньЗащитыIp { get; } = new();
	public static КаталогСтыковоеСоединениеDefinition КаталогСтыковоеСоединение { get; } = new();
	/// <summary>
	/// Metal and plastic pipe flanges are separate definition types with separate properties, and
	/// the duct bus-flange joint is a third one.
	/// </summary>
	public static КаталогФланцевоеСоединениеМеталлическихТрубDefinition КаталогФланцевоеСоединениеМеталлическихТруб { get; } = new();
	public static КаталогФланцевоеСоединениеПластиковыхТрубDefinition КаталогФланцевоеСоединениеПластиковыхТруб { get; } = new();
	public static КаталогФланцевоеШинноеСоединениеВоздуховодовDefinition КаталогФланцевоеШинноеСоединениеВоздуховодов { get; } = new();
	public static КаталогЦветПоНаименованиюDefinition КаталогЦветПоНаименованию { get; } = new();
	public static КаталогЦветПоШкалеRalDefinition КаталогЦветПоШкалеRal { get; } = new();
	public static КаталогЦокольЛампыDefinition КаталогЦокольЛампы { get; } = new();
	public static КаталогЭлектрическийДвигательDefinition КаталогЭлектрическийДвигатель { get; } = new();
	public static КаталогЭлектрооборудованиеПеременногоТокаDefinition КаталогЭлектрооборудованиеПеременногоТока { get; } = new();
	public static КаталогЭлектрооборудованиеПостоянногоТокаDefinition КаталогЭлектрооборудованиеПостоянногоТока { get; } = new();
	public static КаталогЭлектроприемникПеременногоТокаDefinition КаталогЭлектроприемникПеременногоТока { get; } = new();
	public static КаталогЭлектроприемникПостоянногоТокаDefinition КаталогЭлектроприемникПостоянногоТока { get; } = new();
	public static КаталогЭлектроустановочноеИзделиеDefinition КаталогЭлектроустановочноеИзделие { get; } = new();
	/// <summary>
	/// The remaining fitting geometry entries sort after the whole Каталог group because Крестовина
	/// follows Каталог alphabetically, and Отвод and Переход follow after that.
	/// </summary>
	public static КрестовинаСтандартнаяГеометрияФитинговDefinition КрестовинаСтандартнаяГеометрияФитингов { get; } = new();
	public static ОтводСтандартнаяГеометрияФитинговDefinition ОтводСтандартнаяГеометрияФитингов { get; } = new();
	public static ПереходСтандартнаяГеометрияФитинговDefinition ПереходСтандартнаяГеометрияФитингов { get; } = new();
	/// <summary>
	/// This is the only entry whose name starts with Проект, which is why it comes last in the
	/// alphabetical order.
	/// </summary>
	public static ПроектКатегорияПомещенияDefinition ПроектКатегорияПомещения { get; } = new();
}

/// <summary>
/// Семейство Воздуховод. Стандартная геометрия фитингов: Тип_Одиночный
/// </summary>
[FamilyDefinitionId("2282ea51-ad99-43d5-b7f3-7e9e9f17cb4a")]
public sealed class ВоздуховодСтандартнаяГеометрияФитинговDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IВоздуховодСтандартнаяГеометрияФитингов.ВысотаВоздуховода"/>
	public IExchangePropertyDescription<Length> ВысотаВоздуховода { get; } =
		new ExchangePropertyDescription<Length>(
			id: "1020caaa-66ba-4ad9-9875-430a3de02ad0",
			name: "Высота воздуховода",
			categoryName: "Воздуховод. Стандартная геометрия фитингов",
			clarification: "Высота в случае прямоугольного воздуховода;\r\nв случае круглого воздуховода приравнивается свойству «Ширина или Диаметр воздуховода»");

	/// <inheritdoc cref="IВоздуховодСтандартнаяГеометрияФитингов.ШиринаИлиДиаметрВоздуховода"/>
	public IExchangePropertyDescription<Length> ШиринаИлиДиаметрВоздуховода { get; } =
		new ExchangePropertyDescription<Length>(
			id: "012e69a6-2772-4e92-8db0-126868a9bf24",
			name: "Ширина или Диаметр воздуховода",
			categoryName: "Воздуховод. Стандартная геометрия фитингов",
			clarification: "Ширина в случае прямоугольного воздуховода, Диаметр в случае круглого воздуховода");

	/// <inheritdoc/>
	public ВоздуховодСтандартнаяГеометрияФитинговDefinition ()
	{
		// The property initializers above have already run when this body executes, so
		// ВысотаВоздуховода and ШиринаИлиДиаметрВоздуховода are both non-null when Initialize is
		// called. A description assigned in this body after the call would still be null while
		// Initialize runs. Both descriptions use the category name Воздуховод. Стандартная
		// геометрия фитингов, which is the same text FamilyName returns.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Воздуховод. Стандартная геометрия фитингов";
}

/// <summary>
/// Семейство Врезка. Стандартная геометрия фитингов: Тип_Одиночный
/// </summary>
[FamilyDefinitionId("2562c701-9a18-4305-9922-322b2747a6fa")]
public sealed class ВрезкаСтандартнаяГеометрияФитинговDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IВрезкаСтандартнаяГеометрияФитингов.МагистральШиринаИлиДиаметр"/>
	public IExchangePropertyDescription<Length> МагистральШиринаИлиДиаметр { get; } =
		new ExchangePropertyDescription<Length>(
			id: "4737e642-dee2-4693-85d3-e5c3b72a7b38",
			name: "Магистраль - Ширина или Диаметр",
			categoryName: "Врезка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc cref="IВрезкаСтандартнаяГеометрияФитингов.МагистральВысота"/>
	public IExchangePropertyDescription<Length> МагистральВысота { get; } =
		new ExchangePropertyDescription<Length>(
			id: "1be4dd73-067c-485a-a27b-39079bc6a983",
			name: "Магистраль - Высота",
			categoryName: "Врезка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc cref="IВрезкаСтандартнаяГеометрияФитингов.ОтводШиринаИлиДиаметр"/>
	public IExchangePropertyDescription<Length> ОтводШиринаИлиДиаметр { get; } =
		new ExchangePropertyDescription<Length>(
			id: "26084cb6-b2c5-4c28-97fc-4833971c9cde",
			name: "Отвод - Ширина или Диаметр",
			categoryName: "Врезка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc cref="IВрезкаСтандартнаяГеометрияФитингов.ОтводВысота"/>
	public IExchangePropertyDescription<Length> ОтводВысота { get; } =
		new ExchangePropertyDescription<Length>(
			id: "318e4035-a467-47fa-9534-fd381283b6ff",
			name: "Отвод - Высота",
			categoryName: "Врезка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc cref="IВрезкаСтандартнаяГеометрияФитингов.СмещениеВрезкиОтОсиМагистрали"/>
	public IExchangePropertyDescription<double> СмещениеВрезкиОтОсиМагистрали { get; } =
		new ExchangePropertyDescription<double>(
			id: "a142fa03-bff1-4bc5-bd09-eb3a8b1777e0",
			name: "Смещение врезки от оси магистрали",
			categoryName: "Врезка. Стандартная геометрия фитингов",
			clarification: "Расстояние от оси врезки до оси магистрали. При ненулевом значении этого свойства вентиляционные расчеты в системе не гарантируются");

	/// <inheritdoc/>
	public ВрезкаСтандартнаяГеометрияФитинговDefinition ()
	{
		// Five descriptions are set before this call: four Length sizes, width-or-diameter and
		// height for the main run and for the branch, each with an empty clarification. The fifth
		// is the offset of the branch axis from the main axis, typed as plain double, whose
		// clarification says ventilation calculations are not guaranteed when it is nonzero. Each
		// of the five ids is a different GUID string, and none equals the class id in
		// FamilyDefinitionId.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Врезка. Стандартная геометрия фитингов";
}

/// <summary>
/// Семейство Заглушка. Стандартная геометрия фитингов: Тип_Одиночный
/// </summary>
[FamilyDefinitionId("7d30e7fb-4bca-4dd5-a971-829a57cef6c4")]
public sealed class ЗаглушкаСтандартнаяГеометрияФитинговDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IЗаглушкаСтандартнаяГеометрияФитингов.ВысотаЗаглушки"/>
	public IExchangePropertyDescription<Length> ВысотаЗаглушки { get; } =
		new ExchangePropertyDescription<Length>(
			id: "87c2932a-8ec6-4e14-b6a3-7c2863fa087f",
			name: "Высота заглушки",
			categoryName: "Заглушка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc cref="IЗаглушкаСтандартнаяГеометрияФитингов.ШиринаИлиДиаметрЗаглушки"/>
	public IExchangePropertyDescription<Length> ШиринаИлиДиаметрЗаглушки { get; } =
		new ExchangePropertyDescription<Length>(
			id: "ee707144-4049-4380-9972-6172a57e26e0",
			name: "Ширина или Диаметр заглушки",
			categoryName: "Заглушка. Стандартная геометрия фитингов",
			clarification: "");

	/// <inheritdoc/>
	public ЗаглушкаСтандартнаяГеометрияФитинговDefinition ()
	{
		// The cap follows the same pattern: two Length descriptions with empty clarifications are
		// assigned before Initialize. As in the other two fitting geometry definitions, their
		// category name equals FamilyName exactly. The Каталог definitions in this file use
		// category names that differ from their FamilyName.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Заглушка. Стандартная геометрия фитингов";
}

/// <summary>
/// Семейство Каталог. Взрывозащита: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("84afe0fe-cde1-4354-82cd-162e8d33a167")]
public sealed class КаталогВзрывозащитаDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогВзрывозащита.МаркировкаВзрывозащиты"/>
	public IExchangePropertyDescription<string> МаркировкаВзрывозащиты { get; } =
		new ExchangePropertyDescription<string>(
			id: "681466b1-6eea-4365-8e53-5d40f14074a2",
			name: "Маркировка взрывозащиты",
			categoryName: "Взрывозащита",
			clarification: "Маркировка взрывозащиты согласно ГОСТ 12.2.020-76");

	/// <inheritdoc cref="IКаталогВзрывозащита.УровеньВзрывозащиты"/>
	public IExchangePropertyDescription<CustomEnumValue> УровеньВзрывозащиты { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "93584477-1392-499d-8f83-53b23904ad99",
			name: "Уровень взрывозащиты",
			categoryName: "Взрывозащита",
			clarification: "Нерудничное электрооборудование: 2 - электрооборудование повышенной надежности против взрыва; 1 - взрывобезопасное электрооборудование; 0 - особовзрывобезопасное электрооборудование. Рудничное электрооборудование: РП - электрооборудование повышенной надежности против взрыва; РВ - взрывобезопасное электрооборудование; РО - особовзрывобезопасное электрооборудование.",
			rangeValidValues: new List<string> { "2", "1", "0", "РП", "РВ", "РО", "-" });

	/// <inheritdoc cref="IКаталогВзрывозащита.ВидВзрывозащиты"/>
	public IExchangePropertyDescription<CustomEnumValue> ВидВзрывозащиты { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "956b9b4a-86f7-4578-a80d-36e8186a3453",
			name: "Вид взрывозащиты",
			categoryName: "Взрывозащита",
			clarification: "Нерудничное электрооборудование: d - взрывонепроницаемая оболочка; e - защита вида \"е\"; ia - искробезопасная электрическая цепь; ib - искробезопасная электрическая цепь; ic - искробезопасная электрическая цепь; h - герметическая изоляция; m - герметизация компаундом; o - масляное заполнение оболочки; p - метод повышенного давления; q - кварцевое заполнение оболочки; s - спецзащита. Рудничное электрооборудование: 1В - взрывонепроницаемая оболочка; 2В - взрывонепроницаемая оболочка; 3В - взрывонепроницаемая оболочка; 4В - взрывонепроницаемая оболочка; Иa - искробезопасная электрическая цепь; Иb - искробезопасная электрическая цепь; Иc - искробезопасная электрическая цепь; П - защита вида \"е\" (повышенная надежность); М - масляное заполнение оболочки; К - кварцевое заполнение оболочки; А - автоматическое защитное отключение; С - специальный вид взрывозащиты.",
			rangeValidValues: new List<string> { "d", "e", "ia", "ib", "ic", "h", "m", "o", "p", "q", "s", "1В", "2В", "3В", "4В", "Иa", "Иb", "Иc", "П", "М", "К", "А", "С", "-" });

	/// <inheritdoc cref="IКаталогВзрывозащита.ГруппаЭлектрооборудования"/>
	public IExchangePropertyDescription<CustomEnumValue> ГруппаЭлектрооборудования { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "acc0c86e-6452-4c7e-8cac-c6a206ee3c87",
			name: "Группа электрооборудования",
			categoryName: "Взрывозащита",
			clarification: "I - рудничное взрывозащищенное электрооборудование, предназначенное для подземных выработок шахт и рудников, опасных по газу или пыли; II - взрывозащищенное электрооборудование для внутренней и наружной установки, кроме рудничного взрывозащищенного. Электрооборудование группы II, имеющее взрывонепроницаемую оболочку и (или) искробезопасную электрическую цепь, подразделяется на подгруппы IIА, IIB и IIС.",
			rangeValidValues: new List<string> { "I", "II", "IIA", "IIB", "IIC", "-" });

	/// <inheritdoc cref="IКаталогВзрывозащита.ТемпературныйКласс"/>
	public IExchangePropertyDescription<CustomEnumValue> ТемпературныйКласс { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "62670944-a9c6-45da-84f0-c6dc6a07bdfa",
			name: "Температурный класс",
			categoryName: "Взрывозащита",
			clarification: "Т1 - до 450 °С; Т2 - до 300 °С; Т3 - до 200 °С; Т4 - до 135 °С; Т5 - до 100 °С; Т6 - до 85 °С ",
			rangeValidValues: new List<string> { "Т1", "Т2", "Т3", "Т4", "Т5", "Т6", "-" });

	/// <inheritdoc/>
	public КаталогВзрывозащитаDefinition ()
	{
		// Four of the five descriptions here are CustomEnumValue with a rangeValidValues list;
		// МаркировкаВзрывозащиты is a free string. The lists hold 7, 24, 6 and 7 entries. Each
		// ends with "-" as an allowed value alongside the codes its clarification explains. For
		// example, ТемпературныйКласс lists Т1 through Т6 plus "-", and its clarification gives
		// each class an upper limit from 450 °С for Т1 down to 85 °С for Т6. The category name
		// Взрывозащита drops the Каталог prefix used by FamilyName.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Взрывозащита";
}

/// <summary>
/// Семейство Каталог. Воздуховод: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("1247839a-a250-4fa8-9bfe-24bba1d044a7")]
public sealed class КаталогВоздуховодDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогВоздуховод.ТипСоединенияВКонце"/>
	public IExchangePropertyDescription<CustomEnumValue> ТипСоединенияВКонце { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "fe2ec8a3-c9c9-4afb-86a0-a93a3fab78b5",
			name: "Тип соединения в конце",
			categoryName: "Воздуховод",
			clarification: "",
			rangeValidValues: new List<string> { "Ниппель", "Гладкое", "Фланец", "Шина", "-" });

	/// <inheritdoc cref="IКаталогВоздуховод.ТипСоединенияВНачале"/>
	public IExchangePropertyDescription<CustomEnumValue> ТипСоединенияВНачале { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "9835fec5-7e23-4dc7-944b-0a16a1fdc33f",
			name: "Тип соединения в начале",
			categoryName: "Воздуховод",
			clarification: "",
			rangeValidValues: new List<string> { "Ниппель", "Гладкое", "Фланец", "Шина", "-" });

	/// <inheritdoc cref="IКаталогВоздуховод.ТолщинаСтенкиВоздуховода"/>
	public IExchangePropertyDescription<Length> ТолщинаСтенкиВоздуховода { get; } =
		new ExchangePropertyDescription<Length>(
			id: "239f6fcb-faa8-4e21-8b1c-5726a19daeda",
			name: "Толщина стенки воздуховода",
			categoryName: "Воздуховод",
			clarification: "");

	/// <inheritdoc/>
	public КаталогВоздуховодDefinition ()
	{
		// The start and end connection types use identical five-value lists, Ниппель, Гладкое,
		// Фланец, Шина and "-". They are still separate descriptions with their own ids, so each
		// end of a duct has its own value. The wall thickness is a Length with no allowed-value
		// list.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Воздуховод";
}

/// <summary>
/// Семейство Каталог. Выключатель: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("e10b1b62-0afb-4920-b75e-ed7bd7f372f0")]
public sealed class КаталогВыключательDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогВыключатель.КоличествоКлавишВыключателя"/>
	public IExchangePropertyDescription<uint> КоличествоКлавишВыключателя { get; } =
		new ExchangePropertyDescription<uint>(
			id: "e2d45441-32ee-4bfc-948b-d9cb3a5fe69b",
			name: "Количество клавиш выключателя",
			categoryName: "Электроустановочное изделие",
			clarification: "");

	/// <inheritdoc/>
	public КаталогВыключательDefinition ()
	{
		// The single description is typed uint, so a key count cannot be negative. Its
		// categoryName is Электроустановочное изделие, not the family name, so the category text
		// does not identify this family on its own.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Выключатель";
}

/// <summary>
/// Семейство Каталог. Замена оборудования: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("8816e7cc-b269-4ec2-99b0-00a4bac39127")]
public sealed class КаталогЗаменаОборудованияDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогЗаменаОборудования.СрокГарантии"/>
	public IExchangePropertyDescription<CalendarTimeInterval> СрокГарантии { get; } =
		new ExchangePropertyDescription<CalendarTimeInterval>(
			id: "bc9cc13c-62e6-44bf-80c1-9ebfeada335a",
			name: "Срок гарантии",
			categoryName: "Замена оборудования",
			clarification: "");

	/// <inheritdoc cref="IКаталогЗаменаОборудования.СрокСлужбы"/>
	public IExchangePropertyDescription<CalendarTimeInterval> СрокСлужбы { get; } =
		new ExchangePropertyDescription<CalendarTimeInterval>(
			id: "01b7c56e-5a5f-4b7f-bdd3-5f1162a1777a",
			name: "Срок службы",
			categoryName: "Замена оборудования",
			clarification: "");

	/// <inheritdoc/>
	public КаталогЗаменаОборудованияDefinition ()
	{
		// The warranty term and the service life are both CalendarTimeInterval descriptions with
		// their own ids. Nothing in this class relates one to the other, so a warranty longer than
		// the service life is not rejected here.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Замена оборудования";
}

/// <summary>
/// Семейство Каталог. Изделие: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("e3d134e7-7fbd-4b2f-966c-51369281df9d")]
public sealed class КаталогИзделиеDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогИзделие.Серия"/>
	public IExchangePropertyDescription<string> Серия { get; } =
		new ExchangePropertyDescription<string>(
			id: "b2610d92-5b26-4aac-86ae-86d614d053e3",
			name: "Серия",
			categoryName: "Изделие",
			clarification: "");

	/// <inheritdoc cref="IКаталогИзделие.НормативныйДокумент"/>
	public IExchangePropertyDescription<string> НормативныйДокумент { get; } =
		new ExchangePropertyDescription<string>(
			id: "224aceee-27d3-47c8-863a-c1cd28422d90",
			name: "Нормативный документ",
			categoryName: "Изделие",
			clarification: "Нормативный документ, по которому производится или которому соответствует изделие");

	/// <inheritdoc cref="IКаталогИзделие.ЕдиницаИзмерения"/>
	public IExchangePropertyDescription<CustomEnumValue> ЕдиницаИзмерения { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "1c7c774f-db87-49b9-a74c-255ecb5c5448",
			name: "Единица измерения",
			categoryName: "Изделие",
			clarification: "",
			rangeValidValues: new List<string> { "шт.", "м", "км", "м2", "м3", "кг", "т", "-" });

	/// <inheritdoc cref="IКаталогИзделие.МассаЕдиницы"/>
	public IExchangePropertyDescription<Weight> МассаЕдиницы { get; } =
		new ExchangePropertyDescription<Weight>(
			id: "513211c8-01ca-474b-a7ae-2539da5f3164",
			name: "Масса единицы",
			categoryName: "Изделие",
			clarification: "");

	/// <inheritdoc cref="IКаталогИзделие.НаименованиеИзделия"/>
	public IExchangePropertyDescription<string> НаименованиеИзделия { get; } =
		new ExchangePropertyDescription<string>(
			id: "0e3966da-ba7d-485a-ad8c-15bcb4b66d78",
			name: "Наименование изделия",
			categoryName: "Изделие",
			clarification: "");

	/// <inheritdoc/>
	public КаталогИзделиеDefinition ()
	{
		// Of the five descriptions, only ЕдиницаИзмерения has an allowed-value list: eight strings
		// from шт. through т, ending with "-". Серия, НормативныйДокумент and НаименованиеИзделия
		// are free strings, and МассаЕдиницы is a Weight. Only НормативныйДокумент has a non-empty
		// clarification.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Изделие";
}

/// <summary>
/// Семейство Каталог. Источник света с БАП: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("dcea89df-7c10-4940-a94e-e7473070c386")]
public sealed class КаталогИсточникСветаСБапDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогИсточникСветаСБап.СветовойПотокВАварийномРежиме"/>
	public IExchangePropertyDescription<LuminousFlux> СветовойПотокВАварийномРежиме { get; } =
		new ExchangePropertyDescription<LuminousFlux>(
			id: "9880a2be-2d6c-4655-86de-69eec945e7d1",
			name: "Световой поток в аварийном режиме",
			categoryName: "Работа в аварийном режиме",
			clarification: "");

	/// <inheritdoc/>
	public КаталогИсточникСветаСБапDefinition ()
	{
		// The one description is a LuminousFlux with an empty clarification. It is filed under the
		// category Работа в аварийном режиме rather than under a name derived from the family.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Источник света с БАП";
}

/// <summary>
/// Семейство Каталог. Кабельный ввод: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("a83cdc5f-d0f0-4ce4-a660-5131b0eb8d56")]
public sealed class КаталогКабельныйВводDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогКабельныйВвод.НаименованиеКабельногоВвода"/>
	public IExchangePropertyDescription<string> НаименованиеКабельногоВвода { get; } =
		new ExchangePropertyDescription<string>(
			id: "98d4940f-7230-4de8-88fc-c7ad3608b1e4",
			name: "Наименование кабельного ввода",
			categoryName: "Кабельный ввод",
			clarification: "");

	/// <inheritdoc/>
	public КаталогКабельныйВводDefinition ()
	{
		// The single free-text string description has an empty clarification and no allowed-value
		// list. Its category is Кабельный ввод, which is FamilyName without the Каталог prefix.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Кабельный ввод";
}

/// <summary>
/// Семейство Каталог. Кабельный лоток: Тип_Каталожное
/// </summary>
[FamilyDefinitionId("390f3400-c250-4522-9191-d01e9befd52d")]
public sealed class КаталогКабельныйЛотокDefinition :
	FamilyDefinitionBase
{
	/// <inheritdoc cref="IКаталогКабельныйЛоток.ТипЛотка"/>
	public IExchangePropertyDescription<CustomEnumValue> ТипЛотка { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "6d86b6aa-bd75-4099-8d56-1cec7e5d2c5e",
			name: "Тип лотка",
			categoryName: "Кабельный лоток",
			clarification: "",
			rangeValidValues: new List<string> { "Листовой неперфорированный", "Листовой перфорированный", "Проволочный", "Лесничный", "-" });

	/// <inheritdoc cref="IКаталогКабельныйЛоток.МатериалЛотка"/>
	public IExchangePropertyDescription<CustomEnumValue> МатериалЛотка { get; } =
		new ExchangePropertyDescription<CustomEnumValue>(
			id: "38f81ece-a8e9-4aa3-bb7a-8a56ccda0f9c",
			name: "Материал лотка",
			categoryName: "Кабельный лоток",
			clarification: "",
			rangeValidValues: new List<string> { "Сталь горячеоцинкованная", "Сталь оцинкованная по методу Сендземира", "Сталь с цинк-ламельным покрытием", "Сталь электрогальванизированная", "Сталь нержавеющая", "Алюминий", "Стеклопластик", "-" });

	/// <inheritdoc/>
	public КаталогКабельныйЛотокDefinition ()
	{
		// Both descriptions are CustomEnumValue with their own lists: four tray types and seven
		// materials, each followed by "-". The entries are full phrases such as Сталь нержавеющая
		// rather than short codes. A list is built once per definition instance by its property
		// initializer, so CommonFamilies.КаталогКабельныйЛоток shares one list across all readers.
		Initialize();
	}

	/// <inheritdoc/>
	protected override string FamilyName => "Каталог. Кабельный лоток";
}
