/*
 * Two ways a fitting connects, passage or dead end, with explicit values 0 and 1 and localized
 * names supplied through the Enum attribute.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.Fittings.Joints
{
    [Enum(ConnectionMethodType.Passage, Проходной, ConnectionMethodType.DeadEnd, Тупиковый)]
    public enum ConnectionMethodType
    {
        /// <summary>
        /// Проходной
        /// </summary>
        Passage = 0,

        /// <summary>
        /// Тупиковый
        /// </summary>
        DeadEnd = 1
    }
}
