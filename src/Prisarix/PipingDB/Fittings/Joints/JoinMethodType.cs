using Prisarix.Reflection;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Методы соединения труб
    /// </summary>
    [Enum(JoinMethodType.NotSpecified, НеЗадано, JoinMethodType.Welding, БезЭлемента, JoinMethodType.Join, СоединительныйЭлемент)]
    public enum JoinMethodType
    {
        /// <summary>
        /// Сварка
        /// </summary>
        Welding,

        /// <summary>
        /// Соединительный элемент
        /// </summary>
        Join,

        /// <summary>
        /// не задано
        /// </summary>
        NotSpecified
    }
}
