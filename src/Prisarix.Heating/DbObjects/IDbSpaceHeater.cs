/*
 * Declares the choke placement strategies, the heater interface the visibility filters read, and
 * the Maevski tap side choices, each enum member paired with a localized label.
 */
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Reflection;

namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// NotSet is declared last and so equals 2; an uninitialized field of this type therefore reads
    /// as Wheelbase (0), not NotSet.
    /// </summary>
    [Enum(ChokePositionStrategy.Wheelbase, HtDbLocalizationDictionary.РасстояниеМеждуОсями,
        ChokePositionStrategy.Manually, HtDbLocalizationDictionary.Вручную,
        ChokePositionStrategy.NotSet, HtDbLocalizationDictionary.НеЗаданы)]
    public enum ChokePositionStrategy
    {
        Wheelbase,
        Manually,
        NotSet
    }
}

namespace Prisarix.Heating.DB.DbObjects
{
    public interface IDbSpaceHeater
    {
        #region Properties
        /// <summary>
        /// Метод задания штуцеров
        /// </summary>
        ChokePositionStrategy HorizontalChokePositionStrategy { get; set; }

        /// <summary>
        /// The upper and lower axis positions are compared by SideChokePositionSameLevel to decide
        /// whether the side chokes sit at one level.
        /// </summary>
        double UpperAxisPosition { get; set; }

        double LowerAxisPosition { get; set; }
        #endregion
    }

    [Enum(MaevskiTapSide.Left, HtDbLocalizationDictionary.ЛевыйШтуцер,
        MaevskiTapSide.Right, HtDbLocalizationDictionary.ПравыйШтуцер)]
    public enum MaevskiTapSide
    {
        /// <summary>
        /// Left is 0, the enum default, and DbHtDeviceNode also declares Left as its DefaultValue.
        /// </summary>
        Left,
        Right
    }
}
