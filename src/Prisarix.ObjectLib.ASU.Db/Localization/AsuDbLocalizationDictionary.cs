using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Localization;

/// <summary>
/// Локализуемые строки БД проекта АСУ.
/// </summary>
[LocalizationEnumAttribute(nameof(AsuDbLocalizationDictionary))]
public enum AsuDbLocalizationDictionary
{
	/// <summary>
	/// "Элементы системы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Элементы системы")] ЭлементыСистемы,

	/// <summary>
	/// "Элемент системы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Элемент системы")] ЭлементСистемы,

	/// <summary>
	/// "Вид элемента".
	/// </summary>
	[DefaultLocalizeValueAttribute("Вид элемента")] ВидЭлемента,

	/// <summary>
	/// "Система".
	/// </summary>
	[DefaultLocalizeValueAttribute("Система")] Система,

	/// <summary>
	/// "Территориальный блок".
	/// </summary>
	[DefaultLocalizeValueAttribute("Территориальный блок")] ТерриториальныйБлок,

	/// <summary>
	/// "Функциональная подсистема".
	/// </summary>
	[DefaultLocalizeValueAttribute("Функциональная подсистема")] ФункциональнаяПодсистема,

	/// <summary>
	/// "Код".
	/// </summary>
	[DefaultLocalizeValueAttribute("Код")] Код,

	/// <summary>
	/// "Наименование".
	/// </summary>
	[DefaultLocalizeValueAttribute("Наименование")] Наименование,

	/// <summary>
	/// "Родительский элемент".
	/// </summary>
	[DefaultLocalizeValueAttribute("Родительский элемент")] РодительскийЭлемент,

	/// <summary>
	/// "Порядок".
	/// </summary>
	[DefaultLocalizeValueAttribute("Порядок")] Порядок,

	/// <summary>
	/// "Комплексы проекта".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплексы проекта")] КомплексыПроекта,

	/// <summary>
	/// "Имя".
	/// </summary>
	[DefaultLocalizeValueAttribute("Имя")] Имя,

	/// <summary>
	/// "Устройства\Датчики".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства\\Датчики")] Устройства_Датчики,

	/// <summary>
	/// "Датчики".
	/// </summary>
	[DefaultLocalizeValueAttribute("Датчики")] Датчики,

	/// <summary>
	/// "Тип датчика".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тип датчика")] ТипДатчика,

	/// <summary>
	/// "Принцип действия".
	/// </summary>
	[DefaultLocalizeValueAttribute("Принцип действия")] ПринципДействия,

	/// <summary>
	/// "НСХ".
	/// </summary>
	[DefaultLocalizeValueAttribute("НСХ")] НСХ,

	/// <summary>
	/// "Температура".
	/// </summary>
	[DefaultLocalizeValueAttribute("Температура")] Температура,

	/// <summary>
	/// "Давление".
	/// </summary>
	[DefaultLocalizeValueAttribute("Давление")] Давление,

	/// <summary>
	/// "Расход".
	/// </summary>
	[DefaultLocalizeValueAttribute("Расход")] Расход,

	/// <summary>
	/// "Уровень".
	/// </summary>
	[DefaultLocalizeValueAttribute("Уровень")] Уровень,

	/// <summary>
	/// "Перемещение".
	/// </summary>
	[DefaultLocalizeValueAttribute("Перемещение")] Перемещение,

	/// <summary>
	/// "Положение".
	/// </summary>
	[DefaultLocalizeValueAttribute("Положение")] Положение,

	/// <summary>
	/// "Вес".
	/// </summary>
	[DefaultLocalizeValueAttribute("Вес")] Вес,

	/// <summary>
	/// "Анализатор".
	/// </summary>
	[DefaultLocalizeValueAttribute("Анализатор")] Анализатор,

	/// <summary>
	/// "Прочее".
	/// </summary>
	[DefaultLocalizeValueAttribute("Прочее")] Прочее,

	/// <summary>
	/// "Устройства\Комплексы автоматизации".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства\\Комплексы автоматизации")] Устройства_КомплексыАвтоматизации,

	/// <summary>
	/// "Комплексы автоматизации".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплексы автоматизации")] КомплексыАвтоматизации,

	/// <summary>
	/// "Комплекс автоматизации".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплекс автоматизации")] КомплексАвтоматизации,

	/// <summary>
	/// "Префикс имён комплексов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Префикс имён комплексов")] ПрефиксИменКомплексов,

	/// <summary>
	/// "Полевое устройство".
	/// </summary>
	[DefaultLocalizeValueAttribute("Полевое устройство")] ПолевоеУстройство,

	/// <summary>
	/// "Установка устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Установка устройства")] УстановкаУстройства,

	/// <summary>
	/// "В шкафу".
	/// </summary>
	[DefaultLocalizeValueAttribute("В шкафу")] ВШкафу,

	/// <summary>
	/// "По месту".
	/// </summary>
	[DefaultLocalizeValueAttribute("По месту")] ПоМесту,

	/// <summary>
	/// "Чувствительный элемент".
	/// </summary>
	[DefaultLocalizeValueAttribute("Чувствительный элемент")] ЧувствительныйЭлемент,

	/// <summary>
	/// "Наименование технологического параметра/функции".
	/// </summary>
	[DefaultLocalizeValueAttribute("Наименование технологического параметра/функции")] НаименованиеТехнологическогоПараметра,

	/// <summary>
	/// "Схема подключения".
	/// </summary>
	[DefaultLocalizeValueAttribute("Схема подключения")] СхемаПодключения,

	/// <summary>
	/// "Нижний предел измерения".
	/// </summary>
	[DefaultLocalizeValueAttribute("Нижний предел измерения")] НижнийПределИзмерения,

	/// <summary>
	/// "Верхний предел измерения".
	/// </summary>
	[DefaultLocalizeValueAttribute("Верхний предел измерения")] ВерхнийПределИзмерения,

	/// <summary>
	/// "Единица измерения".
	/// </summary>
	[DefaultLocalizeValueAttribute("Единица измерения")] ЕдиницаИзмерения,

	/// <summary>
	/// "Контроллеры".
	/// </summary>
	[DefaultLocalizeValueAttribute("Контроллеры")] Контроллеры,

	/// <summary>
	/// "Контроллер".
	/// </summary>
	[DefaultLocalizeValueAttribute("Контроллер")] Контроллер,

	/// <summary>
	/// "Сигналы шаблона".
	/// </summary>
	[DefaultLocalizeValueAttribute("Сигналы шаблона")] СигналыШаблона,

	/// <summary>
	/// "Сигнал".
	/// </summary>
	[DefaultLocalizeValueAttribute("Сигнал")] Сигнал,

	/// <summary>
	/// "Диапазон".
	/// </summary>
	[DefaultLocalizeValueAttribute("Диапазон")] Диапазон,

	/// <summary>
	/// "Наименования сигналов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Наименования сигналов")] НаименованияСигналов,

	/// <summary>
	/// "Прибор".
	/// </summary>
	[DefaultLocalizeValueAttribute("Прибор")] Прибор,

	/// <summary>
	/// "Подключение".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключение")] Подключение,

	/// <summary>
	/// "Тип не задан".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тип не задан")] ТипПодключенияНеЗадан,

	/// <summary>
	/// "Не подключен".
	/// </summary>
	[DefaultLocalizeValueAttribute("Не подключен")] НеПодключен,

	/// <summary>
	/// "Подключить все к...".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключить все к")] ПодключитьВсеК,

	/// <summary>
	/// "Подключить...".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключить")] Подключить,

	/// <summary>
	/// "Подключение не найдено".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключение не найдено")] ПодключениеНеНайдено,

	/// <summary>
	/// "В комплексе нет сигналов, приборы без подключений".
	/// </summary>
	[DefaultLocalizeValueAttribute("В комплексе нет сигналов: у его приборов нет подключений")] ВКомплексеНетСигналов,

	/// <summary>
	/// "Устройства шкафов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства шкафов")] УстройстваШкафов,

	/// <summary>
	/// "Модуль".
	/// </summary>
	[DefaultLocalizeValueAttribute("Модуль")] Модуль,

	/// <summary>
	/// "Модули".
	/// </summary>
	[DefaultLocalizeValueAttribute("Модули")] Модули,

	/// <summary>
	/// "Модули ввода-вывода".
	/// </summary>
	[DefaultLocalizeValueAttribute("Модули ввода/вывода")] МодулиВводаВывода,

	/// <summary>
	/// "Источник питания".
	/// </summary>
	[DefaultLocalizeValueAttribute("Источник питания")] ИсточникПитания,

	/// <summary>
	/// "Устройства\Модули ввода/вывода".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства\\Модули ввода/вывода")] Устройства_МодулиВводаВывода,

	/// <summary>
	/// "Хозяин".
	/// </summary>
	[DefaultLocalizeValueAttribute("Хозяин")] Хозяин,

	/// <summary>
	/// "Порт хозяина".
	/// </summary>
	[DefaultLocalizeValueAttribute("Порт хозяина")] ПортХозяина,

	/// <summary>
	/// "Подключения сигналов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключения сигналов")] ПодключенияСигналов,

	/// <summary>
	/// "Комплекс".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплекс")] Комплекс,

	/// <summary>
	/// "Номер позиции в комплексе".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер позиции в комплексе")] НомерПозицииВКомплексе,

	/// <summary>
	/// "Номер подключения в приборе".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер подключения в приборе")] НомерПодключенияВПриборе,

	/// <summary>
	/// "Номер порта контроллера".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер порта контроллера")] НомерПортаКонтроллера,

	/// <summary>
	/// "Позиция шкафа".
	/// </summary>
	[DefaultLocalizeValueAttribute("Позиция шкафа")] ПозицияШкафа,

	/// <summary>
	/// "Шкафы проекта".
	/// </summary>
	[DefaultLocalizeValueAttribute("Шкафы проекта")] ШкафыПроекта,

	/// <summary>
	/// "Шкаф".
	/// </summary>
	[DefaultLocalizeValueAttribute("Шкаф")] Шкаф,

	/// <summary>
	/// "ША".
	/// </summary>
	[DefaultLocalizeValueAttribute("ША")] ПрефиксПозицииШкафа,

	/// <summary>
	/// "К".
	/// </summary>
	[DefaultLocalizeValueAttribute("К")] ПрефиксКомплексаПоУмолчанию,

	/// <summary>
	/// "Таблица каталога".
	/// </summary>
	[DefaultLocalizeValueAttribute("Таблица каталога")] ТаблицаКаталога,

	/// <summary>
	/// "Запись каталога".
	/// </summary>
	[DefaultLocalizeValueAttribute("Запись каталога")] ЗаписьКаталога,

	/// <summary>
	/// "Порт свободен".
	/// </summary>
	[DefaultLocalizeValueAttribute("свободен")] ПортСвободен,

	/// <summary>
	/// "Интерфейс не подключен".
	/// </summary>
	[DefaultLocalizeValueAttribute("не подключен")] ИнтерфейсНеПодключен,

	/// <summary>
	/// "Сколько адресов".
	/// </summary>
	[DefaultLocalizeValueAttribute("адресов")] Адресов,

	/// <summary>
	/// "Устройство 1".
	/// </summary>
	[DefaultLocalizeValueAttribute("{0} устройство")] УстройствоОдно_0,

	/// <summary>
	/// "Устройства 2-4".
	/// </summary>
	[DefaultLocalizeValueAttribute("{0} устройства")] УстройстваДва_0,

	/// <summary>
	/// "Устройств 5-0".
	/// </summary>
	[DefaultLocalizeValueAttribute("{0} устройств")] УстройствПять_0,

	/// <summary>
	/// "Порт".
	/// </summary>
	[DefaultLocalizeValueAttribute("Порт")] Порт,

	/// <summary>
	/// "Не подключены — в шкаф".
	/// </summary>
	[DefaultLocalizeValueAttribute("Не подключены — в шкаф")] НеПодключеныВШкаф,

	/// <summary>
	/// "Отключить".
	/// </summary>
	[DefaultLocalizeValueAttribute("Отключить")] Отключить,

	/// <summary>
	/// "Добавить модуль...".
	/// </summary>
	[DefaultLocalizeValueAttribute("Добавить модуль")] ДобавитьМодуль,

	/// <summary>
	/// "У «{0}» не хватило свободных портов: {1}".
	/// </summary>
	[DefaultLocalizeValueAttribute("У «{0}» не хватило свободных портов: {1}. Эти сигналы остались на месте")] НеХватилоПортов,

	/// <summary>
	/// "У «{0}» нет подходящих портов: {1}".
	/// </summary>
	[DefaultLocalizeValueAttribute("У «{0}» нет подходящих портов: {1}. Эти сигналы остались на месте")] НетПодходящихПортов,

	/// <summary>
	/// "У «{0}» нет подходящих портов: {1}, а свободных не хватило: {2}".
	/// </summary>
	[DefaultLocalizeValueAttribute("У «{0}» нет подходящих портов: {1}, а свободных не хватило: {2}. Эти сигналы остались на месте")] НетПодходящихИНеХватилоПортов,

	/// <summary>
	/// "Коммутационное оборудование".
	/// </summary>
	[DefaultLocalizeValueAttribute("Коммутационное оборудование")] КоммутационноеОборудование,

	/// <summary>
	/// "Устройства\Коммутационное оборудование".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства\\Коммутационное оборудование")] Устройства_КоммутационноеОборудование,

	/// <summary>
	/// "Тип оборудования".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тип оборудования")] ТипОборудования,

	/// <summary>
	/// "Пользовательский тип оборудования".
	/// </summary>
	[DefaultLocalizeValueAttribute("Пользовательский тип оборудования")] ПользовательскийТипОборудования,

	/// <summary>
	/// "Промежуточное реле".
	/// </summary>
	[DefaultLocalizeValueAttribute("Промежуточное реле")] ПромежуточноеРеле,

	/// <summary>
	/// "Реле временной задержки".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле времени")] РелеВремени,

	/// <summary>
	/// "Контактор (пускатель) цепи управления электродвигателем".
	/// </summary>
	[DefaultLocalizeValueAttribute("Контактор, пускатель")] КонтакторПускатель,

	/// <summary>
	/// "Реле давления".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле давления")] РелеДавления,

	/// <summary>
	/// "Реле перепада давления".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле перепада давления")] РелеПерепадаДавления,

	/// <summary>
	/// "Реле уровня".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле уровня")] РелеУровня,

	/// <summary>
	/// "Реле температуры".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле температуры")] РелеТемпературы,

	/// <summary>
	/// "Реле расхода".
	/// </summary>
	[DefaultLocalizeValueAttribute("Реле расхода")] РелеРасхода,

	/// <summary>
	/// "Размещения в шкафах".
	/// </summary>
	[DefaultLocalizeValueAttribute("Размещения в шкафах")] РазмещенияВШкафах,

	/// <summary>
	/// "Ширина панели".
	/// </summary>
	[DefaultLocalizeValueAttribute("Ширина панели, мм")] ШиринаПанели,

	/// <summary>
	/// "Высота панели".
	/// </summary>
	[DefaultLocalizeValueAttribute("Высота панели, мм")] ВысотаПанели,

	/// <summary>
	/// "Вид части".
	/// </summary>
	[DefaultLocalizeValueAttribute("Вид части")] ВидЧасти,

	/// <summary>
	/// "Устройство шкафа".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройство шкафа")] УстройствоШкафа,

	/// <summary>
	/// "Рейка".
	/// </summary>
	[DefaultLocalizeValueAttribute("Рейка")] Рейка,

	/// <summary>
	/// "Короб".
	/// </summary>
	[DefaultLocalizeValueAttribute("Короб")] Короб,

	/// <summary>
	/// "Координата X".
	/// </summary>
	[DefaultLocalizeValueAttribute("X, мм")] КоординатаX,

	/// <summary>
	/// "Координата Y".
	/// </summary>
	[DefaultLocalizeValueAttribute("Y, мм")] КоординатаY,

	/// <summary>
	/// "Координата Z".
	/// </summary>
	[DefaultLocalizeValueAttribute("Z, мм")] КоординатаZ,

	/// <summary>
	/// "Сдвиг по глубине панели для комплектных шкафов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Сдвиг по глубине, мм")] СдвигПоГлубине,

	/// <summary>
	/// "Длина".
	/// </summary>
	[DefaultLocalizeValueAttribute("Длина, мм")] Длина,

	/// <summary>
	/// "Вертикально".
	/// </summary>
	[DefaultLocalizeValueAttribute("Вертикально")] Вертикально,

	/// <summary>
	/// "Корпус".
	/// </summary>
	[DefaultLocalizeValueAttribute("Корпус")] КорпусШкафа,

	/// <summary>
	/// "Связи устройств".
	/// </summary>
	[DefaultLocalizeValueAttribute("Связи устройств")] СвязиУстройств,

	/// <summary>
	/// "Первое устройство".
	/// </summary>
	[DefaultLocalizeValueAttribute("Первое устройство")] ПервоеУстройство,

	/// <summary>
	/// "Второе устройство".
	/// </summary>
	[DefaultLocalizeValueAttribute("Второе устройство")] ВтороеУстройство,

	/// <summary>
	/// "Комплекс первого устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплекс первого устройства")] КомплексПервогоУстройства,

	/// <summary>
	/// "Комплекс второго устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплекс второго устройства")] КомплексВторогоУстройства,

	/// <summary>
	/// "Позиция первого устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Позиция первого устройства в комплексе")] ПозицияПервогоУстройства,

	/// <summary>
	/// "Позиция второго устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Позиция второго устройства в комплексе")] ПозицияВторогоУстройства,

	/// <summary>
	/// "Подключение первого устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключение первого устройства")] ПодключениеПервогоУстройства,

	/// <summary>
	/// "Подключение второго устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Подключение второго устройства")] ПодключениеВторогоУстройства,

	/// <summary>
	/// "Линии кабелей".
	/// </summary>
	[DefaultLocalizeValueAttribute("Линии кабелей")] ЛинииКабелей,

	/// <summary>
	/// "Кабели".
	/// </summary>
	[DefaultLocalizeValueAttribute("Кабели")] Кабели,

	/// <summary>
	/// "Связь устройств".
	/// </summary>
	[DefaultLocalizeValueAttribute("Связь устройств")] СвязьУстройств,

	/// <summary>
	/// "Маркировка линии".
	/// </summary>
	[DefaultLocalizeValueAttribute("Маркировка линии")] МаркировкаЛинии,

	/// <summary>
	/// "Длина вручную".
	/// </summary>
	[DefaultLocalizeValueAttribute("Длина вручную, м")] ДлинаВручную,

	/// <summary>
	/// "Только длина вручную".
	/// </summary>
	[DefaultLocalizeValueAttribute("Только вручную")] ТолькоВручную,

	/// <summary>
	/// "Поворот".
	/// </summary>
	[DefaultLocalizeValueAttribute("Поворот, °")] Поворот,

	/// <summary>
	/// "Тип поверхности".
	/// </summary>
	[DefaultLocalizeValueAttribute("Поверхность")] Поверхность,

	/// <summary>
	/// "Монтажная панель".
	/// </summary>
	[DefaultLocalizeValueAttribute("Монтажная панель")] МонтажнаяПанель,

	/// <summary>
	/// "Дверь".
	/// </summary>
	[DefaultLocalizeValueAttribute("Дверь")] Дверь,

	/// <summary>
	/// "АСУ".
	/// </summary>
	[DefaultLocalizeValueAttribute("АСУ")] ПрефиксКодаСистемы,

	/// <summary>
	/// "Т".
	/// </summary>
	[DefaultLocalizeValueAttribute("Т")] ПрефиксКодаТерриториальногоБлока,

	/// <summary>
	/// "Ф".
	/// </summary>
	[DefaultLocalizeValueAttribute("Ф")] ПрефиксКодаФункциональнойПодсистемы,

	/// <summary>
	/// "Шкафы и комплексы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Шкафы и комплексы")] ШкафыИКомплексы,

	/// <summary>
	/// "Исполнительные механизмы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Исполнительные механизмы")] ИсполнительныеМеханизмы,

	/// <summary>
	/// "Исполнительный механизм".
	/// </summary>
	[DefaultLocalizeValueAttribute("Исполнительный механизм")] ИсполнительныйМеханизм,

	/// <summary>
	/// "Контроллеры и модули".
	/// </summary>
	[DefaultLocalizeValueAttribute("Контроллеры и модули")] КонтроллерыИМодули,

	/// <summary>
	/// "Номер".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер")] Номер,

	/// <summary>
	/// "Позиция".
	/// </summary>
	[DefaultLocalizeValueAttribute("Позиция")] Позиция,

	/// <summary>
	/// "Тег прибора".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тег прибора")] ТегПрибора,

	/// <summary>
	/// "Номер подключения".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер подключения")] НомерПодключения,

	/// <summary>
	/// "Устройство".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройство")] Устройство,

	/// <summary>
	/// "Маркировка устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Маркировка устройства")] МаркировкаУстройства,

	/// <summary>
	/// "Адрес".
	/// </summary>
	[DefaultLocalizeValueAttribute("Адрес")] Адрес,

	/// <summary>
	/// "Маркировка порта".
	/// </summary>
	[DefaultLocalizeValueAttribute("Маркировка порта")] МаркировкаПорта,

	/// <summary>
	/// "Линия".
	/// </summary>
	[DefaultLocalizeValueAttribute("Линия")] Линия,

	/// <summary>
	/// "Номер отрезка".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер отрезка")] НомерОтрезка,

	/// <summary>
	/// "Номер родителя".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер родителя")] НомерРодителя,

	/// <summary>
	/// "Шкафы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Шкафы")] Шкафы,

	/// <summary>
	/// "Комплексы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Комплексы")] Комплексы,

	/// <summary>
	/// "Устройства".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства")] Устройства,

	/// <summary>
	/// "Коды элементов систем".
	/// </summary>
	[DefaultLocalizeValueAttribute("Коды элементов систем")] КодыЭлементовСистем,

	/// <summary>
	/// "Полные номера элементов систем".
	/// </summary>
	[DefaultLocalizeValueAttribute("Полные номера элементов систем")] ПолныеНомераЭлементовСистем,

	/// <summary>
	/// "Теги приборов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Теги приборов")] ТегиПриборов,

	/// <summary>
	/// "Программные теги сигналов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Программные теги сигналов")] ПрограммныеТегиСигналов,

	/// <summary>
	/// "Устройства комплексов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Устройства комплексов")] УстройстваКомплексов,

	/// <summary>
	/// "Маркировка устройств".
	/// </summary>
	[DefaultLocalizeValueAttribute("Маркировка устройств")] МаркировкаУстройств,

	/// <summary>
	/// "Маркировка сигналов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Маркировка сигналов")] МаркировкаСигналов,

	/// <summary>
	/// "Номера кабелей".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номера кабелей")] НомераКабелей,

	/// <summary>
	/// "Номер маркировки".
	/// </summary>
	[DefaultLocalizeValueAttribute("Номер маркировки")] НомерМаркировки,

	/// <summary>
	/// "Обозначение по маске".
	/// </summary>
	[DefaultLocalizeValueAttribute("Обозначение по маске")] ОбозначениеПоМаске,

	/// <summary>
	/// "Схемы".
	/// </summary>
	[DefaultLocalizeValueAttribute("Схемы")] Схемы,

	/// <summary>
	/// "Лист".
	/// </summary>
	[DefaultLocalizeValueAttribute("Лист")] Лист,

	/// <summary>
	/// "Часть".
	/// </summary>
	[DefaultLocalizeValueAttribute("Часть")] Часть,

	/// <summary>
	/// "Закладная конструкция".
	/// </summary>
	[DefaultLocalizeValueAttribute("Закладная конструкция")] ЗакладнаяКонструкция,

	/// <summary>
	/// "Тип крепления".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тип крепления")] ТипКрепления,

	/// <summary>
	/// "Закладные конструкции и крепления".
	/// </summary>
	[DefaultLocalizeValueAttribute("Закладные конструкции и крепления")] ЗакладныеИКрепления,

	/// <summary>
	/// "Вид детали".
	/// </summary>
	[DefaultLocalizeValueAttribute("Вид детали")] ВидДетали,

	/// <summary>
	/// "Стойка 19".
	/// </summary>
	[DefaultLocalizeValueAttribute("Стойка 19\"")] Стойка19,

	/// <summary>
	/// "Нумерация юнитов".
	/// </summary>
	[DefaultLocalizeValueAttribute("Нумерация юнитов")] НумерацияЮнитов,

	/// <summary>
	/// "Сверху вниз".
	/// </summary>
	[DefaultLocalizeValueAttribute("Сверху вниз")] СверхуВниз,

	/// <summary>
	/// "Снизу вверх".
	/// </summary>
	[DefaultLocalizeValueAttribute("Снизу вверх")] СнизуВверх,

	/// <summary>
	/// "Юнит стойки".
	/// </summary>
	[DefaultLocalizeValueAttribute("Юнит стойки")] ЮнитСтойки,

	/// <summary>
	/// "Функциональные признаки".
	/// </summary>
	[DefaultLocalizeValueAttribute("Функциональные признаки")] ФункциональныеПризнаки,

	/// <summary>
	/// "Тип признака".
	/// </summary>
	[DefaultLocalizeValueAttribute("Тип признака")] ТипПризнака,

	/// <summary>
	/// "Обозначение признака".
	/// </summary>
	[DefaultLocalizeValueAttribute("Обозначение признака")] ОбозначениеПризнака,

	/// <summary>
	/// "Функциональный признак".
	/// </summary>
	[DefaultLocalizeValueAttribute("Функциональный признак")] ФункциональныйПризнак,

	/// <summary>
	/// "Не включать в спецификацию".
	/// </summary>
	[DefaultLocalizeValueAttribute("Не выводить в спецификацию")] НеВыводитьВСпецификацию,

	/// <summary>
	/// "Приборы комплексов проекта".
	/// </summary>
	[DefaultLocalizeValueAttribute("Приборы комплексов проекта")] ПриборыКомплексовПроекта
}
