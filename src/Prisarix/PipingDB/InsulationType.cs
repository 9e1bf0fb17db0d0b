/*
 * Three insulation loading forms, each given a localized display name through the Enum attribute,
 * with implicit values from zero.
 */
using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// Типы загрузки изоляции
    /// </summary>
    [Enum(InsulationType.Mat, Мат, InsulationType.Cylinder, Цилиндр, InsulationType.Volume, Пена)]
    public enum InsulationType
    {
        Mat, Cylinder, Volume
    }
}
