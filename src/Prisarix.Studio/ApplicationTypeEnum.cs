namespace Prisarix.Studio
{
    /// <summary>
    /// Приложения комплекса, которым может быть доступен тип данных или поле базы.
    /// </summary>
    public enum ApplicationTypeEnum
    {
        /// <summary>Администрирование базы</summary>
        Administrator,
        /// <summary>АСУ</summary>
        Asu,
        /// <summary>Спецификации (ведомости материалов)</summary>
        BOM,
        /// <summary>САПР</summary>
        CAE,
        /// <summary>Схемы</summary>
        Cgschem,
        /// <summary>Редактор базы данных</summary>
        Db,
        /// <summary>Конструктор</summary>
        Designer,
        /// <summary>Загрузка данных</summary>
        Down,
        /// <summary>Заводские данные</summary>
        FactoryData,
        /// <summary>Ввод-вывод</summary>
        IO,
        /// <summary>Каналы ввода-вывода</summary>
        IO_CHANNEL,
        /// <summary>Главный модуль</summary>
        MainModule,
        /// <summary>Операторская станция</summary>
        OPStation,
        /// <summary>Редактор библиотеки объектов</summary>
        ObjectLibEditor,
        /// <summary>Библиотека объектов</summary>
        ObjectLibrary,
        /// <summary>Контроллеры</summary>
        PLC,
        /// <summary>Паспорт пожарной безопасности</summary>
        PassFire4,
        /// <summary>База трубопроводов водоснабжения</summary>
        PipingDbWater,
        /// <summary>Порт изображений трубопроводов</summary>
        PipingImagePort,
        /// <summary>Конструктор отчётов</summary>
        ReportDesignerApp,
        /// <summary>Симулятор</summary>
        Simulator,
        /// <summary>Студия</summary>
        Studio,
        /// <summary>Двумерные чертежи</summary>
        TwoD,
        /// <summary>Вентиляция и водоснабжение</summary>
        VentiluationWater,
        /// <summary>Визуализатор</summary>
        VisualerApp,
        /// <summary>Кабельные сети</summary>
        Wire,
        /// <summary>Водоснабжение и канализация</summary>
        Wsf,
        /// <summary>Наружные сети водоснабжения и канализации</summary>
        WsfNp,
        /// <summary>СТС: водопроводная сеть</summary>
        СТС_ВодопроводнаяСеть,
        /// <summary>СТС: отопление</summary>
        СТС_Отопление
    }
}
