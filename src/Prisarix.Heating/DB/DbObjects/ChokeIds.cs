/*
 * Lists the eight choke positions, two each on the left, right, bottom and top, and pairs each
 * value with a short localized label.
 */
using Prisarix.Heating.DB.Localization;
using Prisarix.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// The attribute arguments alternate a value and its label key, in the same order as the
    /// members.
    /// </summary>
    [Enum(ChokeIds.FirstLeft, HtDbLocalizationDictionary.ЛШ1,
        ChokeIds.SecondLeft, HtDbLocalizationDictionary.ЛШ2,
        ChokeIds.FirstRight, HtDbLocalizationDictionary.ПШ1,
        ChokeIds.SecondRight, HtDbLocalizationDictionary.ПШ2,
        ChokeIds.FirstBottom, HtDbLocalizationDictionary.НШ1,
        ChokeIds.SecondBottom, HtDbLocalizationDictionary.НШ2,
        ChokeIds.FirstTop, HtDbLocalizationDictionary.ВШ1,
        ChokeIds.SecondTop, HtDbLocalizationDictionary.ВШ2)]
    public enum ChokeIds
    {
        FirstLeft,
        SecondLeft,
        FirstRight,
        SecondRight,
        /// <summary>
        /// These two bottom ids are the ones the bottom-choke visibility filters test for.
        /// </summary>
        FirstBottom,
        SecondBottom,
        FirstTop,
        SecondTop
    }
}
