using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.DB.Localization
{
    /// <summary>
    /// ЛокализованныйСловарь для Prisarix.Heating.DB
    /// </summary>
    [LocalizationEnum(nameof(HtDbLocalizationDictionary))]
    public enum HtDbLocalizationDictionary
    {
        /// <summary>
        /// Расстояние до отопительного прибора, мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние до отопительного прибора, мм")]
        РасстояниеДоОтопительногоПрибора_Мм = 0,

        /// <summary>
        /// Первый штуцер
        /// </summary>
        [DefaultLocalizeValue("Первый штуцер")]
        ПервыйШтуцер = 1,

        /// <summary>
        /// Второй штуцер
        /// </summary>
        [DefaultLocalizeValue("Второй штуцер")]
        ВторойШтуцер = 2,

        /// <summary>
        /// Расположение трехходового крана/клапана
        /// </summary>
        [DefaultLocalizeValue("Расположение трехходового крана/клапана")]
        РасположениеТрехходовогоКранаКлапана = 3,

        /// <summary>
        /// Расстояние от низа прибора, мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние от низа прибора, мм")]
        РасстояниеОтНизаПрибора_Мм = 4,

        /// <summary>
        /// Расстояние от левого края прибора, мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние от левого края прибора, мм")]
        РасстояниеОтЛевогоКраяПрибора_Мм = 5,

        /// <summary>
        /// Сдвиг по глубине, мм
        /// </summary>
        [DefaultLocalizeValue("Сдвиг по глубине, мм")]
        СдвигПоГлубине_Мм = 6,

        /// <summary>
        /// ЛШ1
        /// </summary>
        [DefaultLocalizeValue("ЛШ1")]
        ЛШ1 = 7,

        /// <summary>
        /// ЛШ2
        /// </summary>
        [DefaultLocalizeValue("ЛШ2")]
        ЛШ2 = 8,

        /// <summary>
        /// ПШ1
        /// </summary>
        [DefaultLocalizeValue("ПШ1")]
        ПШ1 = 9,

        /// <summary>
        /// ПШ2
        /// </summary>
        [DefaultLocalizeValue("ПШ2")]
        ПШ2 = 10,

        /// <summary>
        /// НШ1
        /// </summary>
        [DefaultLocalizeValue("НШ1")]
        НШ1 = 11,

        /// <summary>
        /// НШ2
        /// </summary>
        [DefaultLocalizeValue("НШ2")]
        НШ2 = 12,

        /// <summary>
        /// ВШ1
        /// </summary>
        [DefaultLocalizeValue("ВШ1")]
        ВШ1 = 13,

        /// <summary>
        /// ВШ2
        /// </summary>
        [DefaultLocalizeValue("ВШ2")]
        ВШ2 = 14,

        /// <summary>
        /// Сборки приборов отопления
        /// </summary>
        [DefaultLocalizeValue("Сборки приборов отопления")]
        СборкиПриборовОтопления = 15,

        /// <summary>
        /// Устройства\Отопительные приборы
        /// </summary>
        [DefaultLocalizeValue("Устройства\\Отопительные приборы")]
        Устройства_ОтопительныеПриборы = 16,

        /// <summary>
        /// Число секций
        /// </summary>
        [DefaultLocalizeValue("Число секций")]
        ЧислоСекций = 17,

        /// <summary>
        /// Труба байпаса
        /// </summary>
        [DefaultLocalizeValue("Труба байпаса")]
        ТрубаБайпаса = 18,

        /// <summary>
        /// Свойства обвязки
        /// </summary>
        [DefaultLocalizeValue("Свойства обвязки")]
        СвойстваОбвязки = 19,

        /// <summary>
        /// Расположение Крана Маевского
        /// </summary>
        [DefaultLocalizeValue("Расположение Крана Маевского")]
        РасположениеКранаМаевского = 20,

        /// <summary>
        /// Длина отвода штуцеров, мм
        /// </summary>
        [DefaultLocalizeValue("Длина отвода штуцеров, мм")]
        ДлинаОтводаШтуцеров_Мм = 21,

        /// <summary>
        /// ИмяВПроекте
        /// </summary>
        [DefaultLocalizeValue("Имя в проекте")]
        ИмяВПроекте = 22,

        /// <summary>
        /// ЛевыйШтуцер
        /// </summary>
        [DefaultLocalizeValue("Левый штуцер")]
        ЛевыйШтуцер = 23,

        /// <summary>
        /// ПравыйШтуцер
        /// </summary>
        [DefaultLocalizeValue("Правый штуцер")]
        ПравыйШтуцер = 24,

        /// <summary>
        /// Секция
        /// </summary>
        [DefaultLocalizeValue("Секция")]
        Секция = 25,

        /// <summary>
        /// Радиатор
        /// </summary>
        [DefaultLocalizeValue("Радиатор")]
        Радиатор = 26,

        /// <summary>
        /// Конвектор
        /// </summary>
        [DefaultLocalizeValue("Конвектор")]
        Конвектор = 27,

        /// <summary>
        /// Произвольный
        /// </summary>
        [DefaultLocalizeValue("Произвольный")]
        Произвольный = 28,

        /// <summary>
        /// Концевой
        /// </summary>
        [DefaultLocalizeValue("Концевой")]
        Концевой = 29,

        /// <summary>
        /// КонцевойЛевый
        /// </summary>
        [DefaultLocalizeValue("Концевой левый")]
        КонцевойЛевый = 30,

        /// <summary>
        /// КонцевойПравый
        /// </summary>
        [DefaultLocalizeValue("Концевой правый")]
        КонцевойПравый = 31,

        /// <summary>
        /// Проходной
        /// </summary>
        [DefaultLocalizeValue("Проходной")]
        Проходной = 32,

        /// <summary>
        /// Нижний
        /// </summary>
        [DefaultLocalizeValue("Нижний")]
        Нижний = 33,

        /// <summary>
        /// Верхний
        /// </summary>
        [DefaultLocalizeValue("Верхний")]
        Верхний = 34,

        /// <summary>
        /// НижнийЛевый
        /// </summary>
        [DefaultLocalizeValue("Нижний левый")]
        НижнийЛевый = 35,

        /// <summary>
        /// НижнийПравый
        /// </summary>
        [DefaultLocalizeValue("Нижний правый")]
        НижнийПравый = 36,

        /// <summary>
        /// ВерхнийЛевый
        /// </summary>
        [DefaultLocalizeValue("Верхний левый")]
        ВерхнийЛевый = 37,

        /// <summary>
        /// ВерхнийПравый
        /// </summary>
        [DefaultLocalizeValue("Верхний правый")]
        ВерхнийПравый = 38,

        /// <summary>
        /// Радиаторы, Секции радиаторов и Конвекторы
        /// </summary>
        [DefaultLocalizeValue("Радиаторы, Секции радиаторов и Конвекторы")]
        Радиаторы_СекцииРадиаторовИКонвекторы = 39,

        /// <summary>
        /// Котлы
        /// </summary>
        [DefaultLocalizeValue("Котлы")]
        Котлы = 40,

        /// <summary>
        /// Тип радиатора
        /// </summary>
        [DefaultLocalizeValue("Тип радиатора")]
        ТипРадиатора = 41,

        /// <summary>
        /// Мощность, Вт
        /// </summary>
        [DefaultLocalizeValue("Мощность, Вт")]
        Мощность_Вт = 42,

        /// <summary>
        /// Плотность Мощности, Вт/м2
        /// </summary>
        [DefaultLocalizeValue("Плотность Мощности, Вт/м2")]
        ПлотностьМощность_ВтМ2 = 43,

        /// <summary>
        /// Площадь, м2
        /// </summary>
        [DefaultLocalizeValue("Площадь, м2")]
        Площадь_М2 = 44,

        /// <summary>
        /// Левая ось (от левого края радиатора), мм
        /// </summary>
        [DefaultLocalizeValue("Левая ось (от левого края радиатора), мм")]
        ЛеваяОсь_отЛевогоКраяРадиатора__Мм = 45,

        /// <summary>
        /// Нижние оси
        /// </summary>
        [DefaultLocalizeValue("Нижние оси")]
        НижниеОси = 46,

        /// <summary>
        /// Правая ось (от левого края радиатора), мм
        /// </summary>
        [DefaultLocalizeValue("Правая ось (от левого края радиатора), мм")]
        ПраваяОсь_отЛевогоКраяРадиатора__Мм = 47,

        /// <summary>
        /// Секции радиаторов
        /// </summary>
        [DefaultLocalizeValue("Секции радиаторов")]
        СекцииРадиаторов = 48,

        /// <summary>
        /// Радиаторы
        /// </summary>
        [DefaultLocalizeValue("Радиаторы")]
        Радиаторы = 49,

        /// <summary>
        /// Конвекторы
        /// </summary>
        [DefaultLocalizeValue("Конвекторы")]
        Конвекторы = 50,

        /// <summary>
        /// Тип Подключения
        /// </summary>
        [DefaultLocalizeValue("Тип подключения")]
        ТипПодключения = 51,

        /// <summary>
        /// Расстояние до радиатора, мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние до радиатора, мм")]
        РасстояниеДоРадиатора_Мм = 52,

        /// <summary>
        /// Расстояние от края байпаса, %
        /// </summary>
        [DefaultLocalizeValue("Расстояние от края байпаса, %")]
        РасстояниеОтКраяБайпаса__ = 53,

        /// <summary>
        /// Длина (Ширина), мм
        /// </summary>
        [DefaultLocalizeValue("Длина (Ширина), мм")]
        Длина_Ширина__Мм = 54,

        /// <summary>
        /// Задание осей
        /// </summary>
        [DefaultLocalizeValue("Задание осей")]
        ЗаданиеОсей = 55,

        /// <summary>
        /// Боковые оси
        /// </summary>
        [DefaultLocalizeValue("Боковые оси")]
        БоковыеОси = 56,

        /// <summary>
        /// Расстояние между осями (вертикальное), мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние между осями (вертикальное), мм")]
        РасстояниеМеждуОсями_Мм = 57,

        /// <summary>
        /// Расстояние между осями (горизонтальное), мм
        /// </summary>
        [DefaultLocalizeValue("Расстояние между осями (горизонтальное), мм")]
        РасстояниеМеждуОсямиГоризонатльное_Мм = 58,

        /// <summary>
        /// Нижняя ось (от низа радиатора), мм
        /// </summary>
        [DefaultLocalizeValue("Нижняя ось (от низа радиатора), мм")]
        НижняяОсь_отНизаРадиатора__Мм = 59,

        /// <summary>
        /// Верхняя ось (от низа радиатора), мм
        /// </summary>
        [DefaultLocalizeValue("Верхняя ось (от низа радиатора), мм")]
        ВерхняяОсь_отНизаРадиатора__Мм = 60,

        /// <summary>
        /// Расстояние между осями
        /// </summary>
        [DefaultLocalizeValue("Расстояние между осями")]
        РасстояниеМеждуОсями = 61,

        /// <summary>
        /// Вручную
        /// </summary>
        [DefaultLocalizeValue("Вручную")]
        Вручную = 62,

        /// <summary>
        /// Не заданы
        /// </summary>
        [DefaultLocalizeValue("Не заданы")]
        НеЗаданы = 63,

        /// <summary>
        /// B1
        /// </summary>
        [DefaultLocalizeValue("Коэффициент B1")]
        КоэффициентB1 = 64,

        /// <summary>
        /// B2
        /// </summary>
        [DefaultLocalizeValue("Коэффициент B2")]
        КоэффициентB2 = 65,

        /// <summary>
        /// Поправочные коэффициенты, учитывающие дополнительную теплоотдачу в помещение
        /// </summary>
        [DefaultLocalizeValue("Поправочные коэффициенты, учитывающие дополнительную теплоотдачу в помещение")]
        ПоправочныеКоэффициентыУчитывающиеДополнительнуюТеплоотдачуВПомещение = 66,

        /// <summary>
        /// Котёл
        /// </summary>
        [DefaultLocalizeValue("Котёл")]
        Котел = 67,
        /// <summary>
        /// Рд
        /// </summary>
        [DefaultLocalizeValue("Рд")]
        RadiatorSymbol = 68,
        /// <summary>
        /// Рг
        /// </summary>
        [DefaultLocalizeValue("Рг")]
        SmoothPipesCaseSymbol = 69,
        /// <summary>
        /// Кт
        /// </summary>
        [DefaultLocalizeValue("Кт")]
        HtBoilerSymbol = 70,
        /// <summary>
        /// Условная 3D графика
        /// </summary>
        [DefaultLocalizeValue("Условная 3D графика")]
        Условная3DГрафика = 71
    }
}
