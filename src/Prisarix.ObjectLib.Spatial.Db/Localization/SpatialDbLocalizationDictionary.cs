/*
 * Lists the localization keys for the spatial DB types: the LocalizationEnum attribute names the
 * dictionary and each member carries its default text in DefaultLocalizeValue. The Text arguments
 * of the DataType and field attributes in DbSpatialLevel, DbSpatialPlan, DbSpatialPlace and
 * DbSpatialRoom refer to these members, and several of them, such as Имя, Уровень and Поворот, are
 * shared across those types.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.Spatial.Db.Localization
{
    [LocalizationEnum("SpatialDbLocalizationDictionary")]
    public enum SpatialDbLocalizationDictionary
    {
        [DefaultLocalizeValue("Уровни")]
        Уровни,

        [DefaultLocalizeValue("Планы")]
        Планы,

        [DefaultLocalizeValue("Места объектов")]
        МестаОбъектов,

        [DefaultLocalizeValue("Имя")]
        Имя,

        [DefaultLocalizeValue("Отметка, мм")]
        Отметка,

        [DefaultLocalizeValue("Высота, мм")]
        Высота,

        [DefaultLocalizeValue("Таблица здания")]
        ТаблицаЗдания,

        [DefaultLocalizeValue("Здание")]
        Здание,

        [DefaultLocalizeValue("Порядок")]
        Порядок,

        [DefaultLocalizeValue("Лист")]
        Лист,

        [DefaultLocalizeValue("Уровень")]
        Уровень,

        [DefaultLocalizeValue("База X")]
        БазаX,

        [DefaultLocalizeValue("База Y")]
        БазаY,

        /// <summary>
        /// Labels carry the unit the matching properties document, degrees here and millimetres for
        /// lengths and coordinates, so a unit change in a property needs the same change in its
        /// label.
        /// </summary>
        [DefaultLocalizeValue("Поворот, °")]
        Поворот,

        [DefaultLocalizeValue("Единиц листа на мм")]
        ЕдиницНаМм,

        [DefaultLocalizeValue("Таблица объекта")]
        ТаблицаОбъекта,

        [DefaultLocalizeValue("Объект")]
        Объект,

        [DefaultLocalizeValue("Часть объекта")]
        ЧастьОбъекта,

        [DefaultLocalizeValue("X, мм")]
        КоординатаX,

        [DefaultLocalizeValue("Y, мм")]
        КоординатаY,

        [DefaultLocalizeValue("Высота установки, мм")]
        ВысотаУстановки,

        [DefaultLocalizeValue("Помещения")]
        Помещения,

        [DefaultLocalizeValue("Номер")]
        Номер,

        [DefaultLocalizeValue("Контур")]
        Контур,

        [DefaultLocalizeValue("Таблица территории")]
        ТаблицаТерритории,

        [DefaultLocalizeValue("Территория")]
        Территория,

        [DefaultLocalizeValue("Id в исходной модели")]
        IdВИсходнойМодели,

        [DefaultLocalizeValue("УГО")]
        УГО,
    }
}
