/*
 * Holds the shared captions for fields, categories, actions and units that object libraries label
 * their data with. Each member is a key. LocalizationManager.Localize resolves it by reading the
 * member name through ToString, fetching the public static field of that name and returning its
 * DefaultLocalizeValue text, or the name itself if the attribute is absent. The first lookup of a
 * member is stored in a concurrent cache keyed by the boxed enum value. Keys of this enum never
 * collide with equal-numbered keys of other dictionaries, because enum equality also compares the
 * type.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Общий словарь локализации платформы: подписи полей, категорий и единиц измерения,
    /// которыми пользуются библиотеки объектов. Текст элемента — его значение по умолчанию.
    /// </summary>
    [LocalizationEnum("PlatformLocalizationDictionary")]
    public enum PlatformLocalizationDictionary
    {
        /// <summary>
        /// First member, so its implicit value is 0. Values rise by one in declaration order and no
        /// member sets one explicitly, so every name maps to a distinct number and ToString returns
        /// the intended name.
        /// </summary>
        [DefaultLocalizeValue("Access level")]
        AccessLevel,

        /// <summary>
        /// Names differ in casing and style across the list, and GetField matches names
        /// case-sensitively, so CATEGORY_GENERAL and the later General or GENERAL_CATEGORY are
        /// separate keys with separate texts.
        /// </summary>
        [DefaultLocalizeValue("Category classification")]
        CATEGORY_CLASSIFICATION,

        [DefaultLocalizeValue("Category dimensions")]
        CATEGORY_DIMENSIONS,

        [DefaultLocalizeValue("Category general")]
        CATEGORY_GENERAL,

        [DefaultLocalizeValue("Category otherproperties")]
        CATEGORY_OTHERPROPERTIES,

        [DefaultLocalizeValue("Category parameters")]
        CATEGORY_PARAMETERS,

        /// <summary>
        /// Digits and underscores appear only in the key; the displayed text is whatever the
        /// attribute holds, here with a space instead of the underscore.
        /// </summary>
        [DefaultLocalizeValue("Category2 information")]
        Category2_Information,

        [DefaultLocalizeValue("Category7 catalogue")]
        Category7_Catalogue,

        [DefaultLocalizeValue("Classification")]
        Classification,

        [DefaultLocalizeValue("Classificator code")]
        ClassificatorCode,

        [DefaultLocalizeValue("Code")]
        Code,

        [DefaultLocalizeValue("Count")]
        Count,

        [DefaultLocalizeValue("Database object")]
        DatabaseObject,

        [DefaultLocalizeValue("Db3d view")]
        Db3dView,

        [DefaultLocalizeValue("Db classific classifier code")]
        DbClassificClassifierCode,

        /// <summary>
        /// Names starting with Db are plain keys; the prefix carries no meaning to the lookup.
        /// </summary>
        [DefaultLocalizeValue("Db common")]
        DbCommon,

        [DefaultLocalizeValue("Db common cat")]
        DbCommonCat,

        [DefaultLocalizeValue("Db design code")]
        DbDesignCode,

        [DefaultLocalizeValue("Db dimension")]
        DbDimension,

        [DefaultLocalizeValue("Db image")]
        DbImage,

        [DefaultLocalizeValue("Db name")]
        DbName,

        [DefaultLocalizeValue("Db part description")]
        DbPartDescription,

        [DefaultLocalizeValue("Db part manufacturer")]
        DbPartManufacturer,

        [DefaultLocalizeValue("Db part manufacturer code")]
        DbPartManufacturerCode,

        [DefaultLocalizeValue("Db part series")]
        DbPartSeries,

        [DefaultLocalizeValue("Db part spec description")]
        DbPartSpecDescription,

        [DefaultLocalizeValue("Db regulatory document")]
        DbRegulatoryDocument,

        /// <summary>
        /// The text is returned as written; Localize does no composing or fallback between the
        /// fields the name lists, it only maps this key to this fixed string.
        /// </summary>
        [DefaultLocalizeValue("Db spec description or db description or db name")]
        DbSpecDescriptionOrDbDescriptionOrDbName,

        [DefaultLocalizeValue("Db spec description or db name")]
        DbSpecDescriptionOrDbName,

        [DefaultLocalizeValue("Db url")]
        DbUrl,

        [DefaultLocalizeValue("Db url description")]
        DbUrlDescription,

        [DefaultLocalizeValue("Dbansimvolic")]
        Dbansimvolic,

        [DefaultLocalizeValue("Depth")]
        Depth,

        [DefaultLocalizeValue("Description")]
        Description,

        [DefaultLocalizeValue("Dimensions")]
        Dimensions,

        [DefaultLocalizeValue("Dimensions and weight")]
        DimensionsAndWeight,

        [DefaultLocalizeValue("Document")]
        Document,

        [DefaultLocalizeValue("Etm code")]
        EtmCode,

        [DefaultLocalizeValue("Fire language static url")]
        FireLanguageStaticUrl,

        [DefaultLocalizeValue("General category")]
        GENERAL_CATEGORY,

        [DefaultLocalizeValue("General")]
        General,

        [DefaultLocalizeValue("Height")]
        Height,

        /// <summary>
        /// Like the Db names above, the ID_ prefix means nothing to the lookup; only the exact
        /// member name matters.
        /// </summary>
        [DefaultLocalizeValue("Id obj image")]
        ID_OBJ_IMAGE,

        [DefaultLocalizeValue("Id prop classificatorcode3")]
        ID_PROP_CLASSIFICATORCODE3,

        [DefaultLocalizeValue("Id prop code")]
        ID_PROP_CODE,

        [DefaultLocalizeValue("Id prop comments")]
        ID_PROP_COMMENTS,

        [DefaultLocalizeValue("Id prop depth")]
        ID_PROP_DEPTH,

        [DefaultLocalizeValue("Id prop description")]
        ID_PROP_DESCRIPTION,

        [DefaultLocalizeValue("Id prop devicetype")]
        ID_PROP_DEVICETYPE,

        [DefaultLocalizeValue("Id prop etm")]
        ID_PROP_ETM,

        [DefaultLocalizeValue("Id prop height")]
        ID_PROP_HEIGHT,

        [DefaultLocalizeValue("Id prop manufacturer")]
        ID_PROP_MANUFACTURER,

        [DefaultLocalizeValue("Id prop mass")]
        ID_PROP_MASS,

        [DefaultLocalizeValue("Id prop name")]
        ID_PROP_NAME,

        [DefaultLocalizeValue("Id prop okp")]
        ID_PROP_OKP,

        [DefaultLocalizeValue("Id prop series")]
        ID_PROP_SERIES,

        [DefaultLocalizeValue("Id prop specificationdescription")]
        ID_PROP_SPECIFICATIONDESCRIPTION,

        [DefaultLocalizeValue("Id prop standart")]
        ID_PROP_STANDART,

        [DefaultLocalizeValue("Id prop weblink")]
        ID_PROP_WEBLINK,

        [DefaultLocalizeValue("Id prop weblink description")]
        ID_PROP_WEBLINK_DESCRIPTION,

        [DefaultLocalizeValue("Id prop width")]
        ID_PROP_WIDTH,

        /// <summary>
        /// Image and DbImage, like Url and DbUrl further down, are distinct keys; each resolves
        /// only to its own attribute text.
        /// </summary>
        [DefaultLocalizeValue("Image")]
        Image,

        [DefaultLocalizeValue("Installed equipment type")]
        InstalledEquipmentType,

        [DefaultLocalizeValue("Is for delete")]
        IsForDelete,

        [DefaultLocalizeValue("Main")]
        Main,

        [DefaultLocalizeValue("Manufacturer")]
        Manufacturer,

        /// <summary>
        /// Mass and Weight, like Масса further down, are independent keys; each returns only its
        /// own text.
        /// </summary>
        [DefaultLocalizeValue("Mass")]
        Mass,

        [DefaultLocalizeValue("Object name")]
        ObjectName,

        [DefaultLocalizeValue("Operational")]
        Operational,

        [DefaultLocalizeValue("Parameters")]
        Parameters,

        [DefaultLocalizeValue("Physical")]
        Physical,

        [DefaultLocalizeValue("Ref names")]
        RefNames,

        [DefaultLocalizeValue("Series")]
        Series,

        [DefaultLocalizeValue("Spec description")]
        SpecDescription,

        [DefaultLocalizeValue("State")]
        State,

        /// <summary>
        /// For the String members the attribute text equals the member name, so Localize returns
        /// the same string whether it reads the attribute or takes the name fallback.
        /// </summary>
        [DefaultLocalizeValue("String18")]
        String18,

        [DefaultLocalizeValue("String190")]
        String190,

        [DefaultLocalizeValue("String25")]
        String25,

        [DefaultLocalizeValue("String28")]
        String28,

        [DefaultLocalizeValue("String30")]
        String30,

        [DefaultLocalizeValue("String41")]
        String41,

        [DefaultLocalizeValue("String42")]
        String42,

        [DefaultLocalizeValue("String7")]
        String7,

        [DefaultLocalizeValue("String8")]
        String8,

        [DefaultLocalizeValue("Structure")]
        Structure,

        /// <summary>
        /// Enum members are reached qualified, as PlatformLocalizationDictionary.System or
        /// PlatformLocalizationDictionary.Type, so these names do not hide the System namespace or
        /// the Type class in other code.
        /// </summary>
        [DefaultLocalizeValue("System")]
        System,

        [DefaultLocalizeValue("System type")]
        SystemType,

        [DefaultLocalizeValue("Type")]
        Type,

        /// <summary>
        /// Identifiers may mix Latin and Cyrillic letters; ToString and GetField handle them like
        /// any other name, and the cache keys on the enum value, not on the text.
        /// </summary>
        [DefaultLocalizeValue("URLДокументации")]
        URLДокументации,

        [DefaultLocalizeValue("Url")]
        Url,

        [DefaultLocalizeValue("Weight")]
        Weight,

        [DefaultLocalizeValue("Width")]
        Width,

        /// <summary>
        /// Texts are returned character for character, with the spacing shown here; nothing between
        /// the attribute and the caller adjusts words or spaces.
        /// </summary>
        [DefaultLocalizeValue("Адрес страницы всети")]
        АдресСтраницыВСети,

        [DefaultLocalizeValue("Арк спецификация")]
        АркСпецификация,

        [DefaultLocalizeValue("Арматура")]
        Арматура,

        [DefaultLocalizeValue("Артикул")]
        Артикул,

        [DefaultLocalizeValue("Веб адрес сдокументацией по to URL")]
        ВебАдресСДокументациейПоToURL,

        [DefaultLocalizeValue("Вид")]
        Вид,

        [DefaultLocalizeValue("Водоснабжение")]
        Водоснабжение,

        [DefaultLocalizeValue("Высота")]
        Высота,

        [DefaultLocalizeValue("Высота, мм")]
        ВысотаМм,

        [DefaultLocalizeValue("Высота патрубка")]
        ВысотаПатрубка,

        [DefaultLocalizeValue("Высота патрубка от центра расчетной точки")]
        ВысотаПатрубкаОтЦентраРасчетнойТочки,

        [DefaultLocalizeValue("Высота расположения отверстия")]
        ВысотаРасположенияОтверстия,

        /// <summary>
        /// Some texts include a unit after a comma, such as мм; the unit is part of the caption
        /// string, not a separate value.
        /// </summary>
        [DefaultLocalizeValue("Высота стыковки, мм")]
        ВысотаСтыковки_Мм,

        [DefaultLocalizeValue("Габаритные")]
        Габаритные,

        [DefaultLocalizeValue("Габариты")]
        Габариты,

        [DefaultLocalizeValue("Геометрия")]
        Геометрия,

        [DefaultLocalizeValue("Гидравлика")]
        Гидравлика,

        [DefaultLocalizeValue("Главное")]
        Главное,

        [DefaultLocalizeValue("Данные")]
        Данные,

        [DefaultLocalizeValue("Длина")]
        Длина,

        /// <summary>
        /// Длина_Мм and ДлинаМм below carry the same text "Длина, мм"; they are separate keys with
        /// separate cache entries that both resolve to an identical string.
        /// </summary>
        [DefaultLocalizeValue("Длина, мм")]
        Длина_Мм,

        [DefaultLocalizeValue("Длина л")]
        ДлинаЛ,

        [DefaultLocalizeValue("Длина, мм")]
        ДлинаМм,

        [DefaultLocalizeValue("Длина на схеме")]
        ДлинаНаСхеме,

        [DefaultLocalizeValue("Добавить")]
        Добавить,

        [DefaultLocalizeValue("Дополнительные")]
        Дополнительные,

        [DefaultLocalizeValue("Ед изм")]
        ЕдИзм,

        [DefaultLocalizeValue("Единица измерения")]
        ЕдиницаИзмерения,

        [DefaultLocalizeValue("Запорная арматура")]
        ЗапорнаяАрматура,

        [DefaultLocalizeValue("Запорные устройства")]
        ЗапорныеУстройства,

        /// <summary>
        /// Several members carry near-synonymous texts, such as Имя, Название and Наименование;
        /// each is its own key, and which one a caller passes decides the caption.
        /// </summary>
        [DefaultLocalizeValue("Имя")]
        Имя,

        [DefaultLocalizeValue("Инженерный сборщик")]
        ИнженерныйСборщик,

        [DefaultLocalizeValue("Инфо")]
        Инфо,

        [DefaultLocalizeValue("Категория")]
        Категория,

        [DefaultLocalizeValue("Категория дополнительная")]
        КатегорияДополнительная,

        [DefaultLocalizeValue("Категория из драйвера")]
        КатегорияИзДрайвера,

        [DefaultLocalizeValue("Код")]
        Код,

        [DefaultLocalizeValue("Код по классификатору")]
        КодПоКлассификатору,

        [DefaultLocalizeValue("Количество")]
        Количество,

        [DefaultLocalizeValue("Количество упаковка колличество вупаковке")]
        Количество_УпаковкаКолличествоВУпаковке,

        [DefaultLocalizeValue("Комплект поставки")]
        КомплектПоставки,

        [DefaultLocalizeValue("Компоненты составляющие строительные конструкции нороматив")]
        КомпонентыСоставляющиеСтроительныеКонструкцииНороматив,

        [DefaultLocalizeValue("Конфигурация")]
        Конфигурация,

        [DefaultLocalizeValue("Копировать")]
        Копировать,

        [DefaultLocalizeValue("Коэффициенты")]
        Коэффициенты,

        [DefaultLocalizeValue("Масса")]
        Масса,

        [DefaultLocalizeValue("Набор материалов")]
        НаборМатериалов,

        [DefaultLocalizeValue("Название")]
        Название,

        [DefaultLocalizeValue("Назначение")]
        Назначение,

        [DefaultLocalizeValue("Наименование")]
        Наименование,

        [DefaultLocalizeValue("Нет графика")]
        НетГрафика,

        [DefaultLocalizeValue("Обозначение")]
        Обозначение,

        [DefaultLocalizeValue("Обозначение в спецификации")]
        ОбозначениеВСпецификации,

        [DefaultLocalizeValue("Оборудование")]
        Оборудование,

        [DefaultLocalizeValue("Общее")]
        Общее,

        [DefaultLocalizeValue("Общие")]
        Общие,

        [DefaultLocalizeValue("Объект")]
        Объект,

        [DefaultLocalizeValue("Объекты системы")]
        ОбъектыСистемы,

        [DefaultLocalizeValue("Описание в спецификации")]
        ОписаниеВСпецификации,

        [DefaultLocalizeValue("Основание")]
        Основание,

        [DefaultLocalizeValue("Основной материал")]
        ОсновнойМатериал,

        [DefaultLocalizeValue("Основные")]
        Основные,

        [DefaultLocalizeValue("ППУ")]
        ППУ,

        [DefaultLocalizeValue("Позиция")]
        Позиция,

        [DefaultLocalizeValue("Позиция на чертеже")]
        ПозицияНаЧертеже,

        [DefaultLocalizeValue("Поле данных")]
        ПолеДанных,

        [DefaultLocalizeValue("Поло спец")]
        ПолоСпец,

        [DefaultLocalizeValue("Примечание")]
        Примечание,

        [DefaultLocalizeValue("Производитель")]
        Производитель,

        [DefaultLocalizeValue("Прочее")]
        Прочее,

        [DefaultLocalizeValue("Радиатор")]
        Радиатор,

        [DefaultLocalizeValue("Размеры")]
        Размеры,

        [DefaultLocalizeValue("Разное")]
        Разное,

        /// <summary>
        /// A long identifier is still just a key; the field name must match exactly for GetField to
        /// find it, and the caption is the full attribute string ending in ", 1".
        /// </summary>
        [DefaultLocalizeValue("Расстояние по z от начала координат габарита устройства до точки стыковки, 1")]
        Расстояние_по_z_от_начала_координат_габарита_устройства_до_точки_стыковки__1,

        [DefaultLocalizeValue("Реквизиты элемента")]
        РеквизитыЭлемента,

        [DefaultLocalizeValue("Свойства")]
        Свойства,

        [DefaultLocalizeValue("Связи")]
        Связи,

        [DefaultLocalizeValue("Соединения")]
        Соединения,

        [DefaultLocalizeValue("Сортамент")]
        Сортамент,

        [DefaultLocalizeValue("Спецификация")]
        Спецификация,

        [DefaultLocalizeValue("Стандарт ГОСТ")]
        СтандартГОСТ,

        [DefaultLocalizeValue("Статистика ирасчеты")]
        СтатистикаИРасчеты,

        [DefaultLocalizeValue("Теплотехнические свойства")]
        ТеплотехническиеСвойства,

        [DefaultLocalizeValue("Технические данные")]
        ТехническиеДанные,

        [DefaultLocalizeValue("Тип")]
        Тип,

        [DefaultLocalizeValue("Тип поезда")]
        ТипПоезда,

        [DefaultLocalizeValue("Тип ТС")]
        ТипТС,

        /// <summary>
        /// Action words such as Добавить, Копировать and Удалить sit in the same dictionary as
        /// field captions; the manager treats every member the same way.
        /// </summary>
        [DefaultLocalizeValue("Удалить")]
        Удалить,

        [DefaultLocalizeValue("Установочные")]
        Установочные,

        [DefaultLocalizeValue("Характеристики")]
        Характеристики,

        [DefaultLocalizeValue("Ширина")]
        Ширина,

        [DefaultLocalizeValue("Ширина, мм")]
        ШиринаМм,

        [DefaultLocalizeValue("Ширина ш")]
        ШиринаШ,

        [DefaultLocalizeValue("Эскиз")]
        Эскиз,

        /// <summary>
        /// Unit abbreviations close the list. A member added anywhere earlier shifts the numeric
        /// values of all members after it; lookup by name still works within one build, but any
        /// stored number would then point to a different member.
        /// </summary>
        [DefaultLocalizeValue("м")]
        м,

        [DefaultLocalizeValue("м2")]
        м2,

        /// <summary>
        /// The trailing comma after the last member is allowed in C#, so a new member can be
        /// appended below without touching this line; without a DefaultLocalizeValue it would
        /// display its own name.
        /// </summary>
        [DefaultLocalizeValue("шт")]
        шт,
    }
}
