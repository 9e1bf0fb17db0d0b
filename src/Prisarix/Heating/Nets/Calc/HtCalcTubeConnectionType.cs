/*
 * Lists the pipe connection kinds used in heating-network calculation. The Enum attribute pairs
 * each member with a localized display name. The static using of this enum lets the attribute name
 * the members without the type prefix, so every member must also appear in that attribute list.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.Heating.Nets.Calc.HtCalcTubeConnectionType;
using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.Heating.Nets.Calc
{
    /// <summary>
    /// Тип соединения труб
    /// </summary>
    [Enum(
        Unknown, Неизвестен,
        Angle90, Отвод90,
        Angle45, Отвод45,
        TeePass, ТройникПроходной,
        TeeBranch, ТройникНаОтветвление,
        TeeMerge, ТройникНаСлияние,
        TeeDivide, ТройникНаРазделениеПотока,
        CrossPass, КрестовинаНаПроход,
        CrossBranch, КрестовинаНаОтветвление,
        Extension, Расширение,
        Constriction, Сужение)]
    public enum HtCalcTubeConnectionType
    {
        /// <summary>
        /// Unknown is zero, so a default or uninitialized value of this type reads as Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>Отвод на 90гр.</summary>
        Angle90 = 1,

        Angle45 = 2,

        TeePass = 3,

        TeeBranch = 4,

        /// <summary>Тройник на слияние</summary>
        TeeMerge = 5,

        /// <summary>Тройник на разделение</summary>
        TeeDivide = 6,

        CrossPass = 7,

        CrossBranch = 8,

        Extension = 9,

        Constriction = 10
    }
}
