using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.PipingDB.WS
{
    /// <summary>
    /// Температура закрывания цветовой маркировки
    /// </summary>
    [EnumAttribute(new object[]
    {
        SprinklerColorTemperatures.Temperature57, PipingDBLocalizationDictionary.T_57_C,
        SprinklerColorTemperatures.Temperature68, PipingDBLocalizationDictionary.T_68_C,
        SprinklerColorTemperatures.Temperature79, PipingDBLocalizationDictionary.T_79_C,
        SprinklerColorTemperatures.Temperature93, PipingDBLocalizationDictionary.T_93_C,
        SprinklerColorTemperatures.Temperature141, PipingDBLocalizationDictionary.T_141_C,
        SprinklerColorTemperatures.Temperature182, PipingDBLocalizationDictionary.T_182_C,
        SprinklerColorTemperatures.Temperature240, PipingDBLocalizationDictionary.T_240_C,
        SprinklerColorTemperatures.Temperature260, PipingDBLocalizationDictionary.T_260_C,
        SprinklerColorTemperatures.Temperature343, PipingDBLocalizationDictionary.T_343_C,
    })]
    public enum SprinklerColorTemperatures : int
    {
        /// <summary>
        /// 57°C
        /// </summary>
        Temperature57,

        /// <summary>
        /// 68°C
        /// </summary>
        Temperature68,

        /// <summary>
        /// 79°C
        /// </summary>
        Temperature79,

        /// <summary>
        /// 93°C
        /// </summary>
        Temperature93,

        /// <summary>
        /// 141°C
        /// </summary>
        Temperature141,

        /// <summary>
        /// 182°C
        /// </summary>
        Temperature182,

        /// <summary>
        /// 240°C
        /// </summary>
        Temperature240,

        /// <summary>
        /// 260°C
        /// </summary>
        Temperature260,

        /// <summary>
        /// 343°C
        /// </summary>
        Temperature343
    }
}
