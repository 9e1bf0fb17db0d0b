/*
 * Two kinds of steel pipe, each given a localized display name through the Enum attribute.
 */
using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.CalcData
{
    [Enum(WsSteelType.WaterAndGas, Водогазопроводные,
            WsSteelType.ElectroWelded,  ЭлектросварныеПрямошовные)]
    public enum WsSteelType
    {
        WaterAndGas,
        ElectroWelded
    }
}
