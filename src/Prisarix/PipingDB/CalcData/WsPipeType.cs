/*
 * Distinguishes water-supply from sewer piping, and the Enum attribute gives each member its
 * localized display text.
 */
using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.CalcData
{
    /// <summary>
    /// Вид трубопровода 
    /// </summary>
    [Enum(WsPipeType.WaterSupply, Водопроводные,
            WsPipeType.Sewer, Канализационные)]
    public enum WsPipeType
    {
        WaterSupply,
        Sewer
    }
}
