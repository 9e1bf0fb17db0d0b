/*
 * Declares the radiator connection types, each paired with a localized label. Also declares the
 * IDbRadiator interface, whose RadiatorType the RadiatorTypeIsNotSection filter reads.
 */
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Reflection;

namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// Label pairs follow the declaration order, from Arbitrary through Top.
    /// </summary>
    [Enum(RadiatorConnectionType.Arbitrary, HtDbLocalizationDictionary.Произвольный,
        RadiatorConnectionType.Terminal, HtDbLocalizationDictionary.Концевой,
        RadiatorConnectionType.TerminalLeft, HtDbLocalizationDictionary.КонцевойЛевый,
        RadiatorConnectionType.TerminalRight, HtDbLocalizationDictionary.КонцевойПравый,
        RadiatorConnectionType.Passage, HtDbLocalizationDictionary.Проходной,
        RadiatorConnectionType.Bottom, HtDbLocalizationDictionary.Нижний,
        RadiatorConnectionType.BottomLeft, HtDbLocalizationDictionary.НижнийЛевый,
        RadiatorConnectionType.BottomRight, HtDbLocalizationDictionary.НижнийПравый,
        RadiatorConnectionType.TopLeft, HtDbLocalizationDictionary.ВерхнийЛевый,
        RadiatorConnectionType.TopRight, HtDbLocalizationDictionary.ВерхнийПравый,
        RadiatorConnectionType.Top, HtDbLocalizationDictionary.Верхний)]
    public enum RadiatorConnectionType
    {
        /// <summary>
        /// Values are implicit, from 0 for Arbitrary to 10 for Top, so reordering or inserting
        /// members changes their numeric values.
        /// </summary>
        Arbitrary,
        Terminal,
        TerminalLeft,
        TerminalRight,
        Passage,
        Bottom,
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight,
        Top
    }
}

namespace Prisarix.Heating.DB.DbObjects
{
    public interface IDbRadiator
    {
        #region Properties

        /// <summary>
        /// Compared against RadiatorType.Section to hide properties that do not apply to section
        /// radiators.
        /// </summary>
        RadiatorType RadiatorType { get; set; }
        #endregion
    }
}
