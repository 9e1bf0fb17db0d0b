using Prisarix.Data.Localization;
using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Типы устройств ConnectionPipesPluginBase
    /// </summary>
    [Enum(PipeFixtureType.CleanoutEnd, Прочистка,
            PipeFixtureType.Cleanout, Ревизия,
            PipeFixtureType.Bolt, Задвижка,
            PipeFixtureType.Valve, Клапан,
            PipeFixtureType.HeadRegulator, РегуляторДавления,
            PipeFixtureType.Tap, КраныИВентиля,
            PipeFixtureType.Pump, Насос,
            PipeFixtureType.WaterGauge, СчетчикВоды,
            PipeFixtureType.Sump, DataBaseLocalizationDictionary.Приямок,
            PipeFixtureType.Thermometer, Термометр,
            PipeFixtureType.Manometer, Манометр,
            PipeFixtureType.VibrationCompensator, Виброкомпенсатор
            )]
    public enum PipeFixtureType
    {
        /// <summary>
        /// Устройство для слива воды
        /// </summary>
        CleanoutEnd,

        /// <summary>
        /// Устройство для слива воды
        /// </summary>
        Cleanout,

        /// <summary>
        /// Для прекращения ремонтных работ под нагрузкой
        /// </summary>
        Bolt,

        /// <summary>
        /// Клапан
        /// </summary>
        Valve,

        /// <summary>
        /// Регуляторы давления
        /// </summary>
        HeadRegulator,

        /// <summary>
        /// Краны и вентиля
        /// </summary>
        Tap,

        /// <summary>
        /// Насос
        /// </summary>
        Pump,

        /// <summary>
        /// Счетчик воды
        /// </summary>
        WaterGauge,

        /// <summary>
        /// Камера
        /// </summary>
        Sump,

        /// <summary>
        /// Термометр
        /// </summary>
        Thermometer,

        /// <summary>
        /// Манометр
        /// </summary>
        Manometer,

        /// <summary>
        /// Компенсатор
        /// </summary>
        VibrationCompensator
    }
}
