/*
 * Lists the database editor's localization keys, each paired with the default text shown when no
 * translation is supplied.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Data.Localization
{
    /// <summary>
    /// Словарь локализации редактора базы данных.
    /// </summary>
    [LocalizationEnum("DataBaseLocalizationDictionary")]
    public enum DataBaseLocalizationDictionary
    {
        [DefaultLocalizeValue("Грязевик")]
        Грязевик,

        [DefaultLocalizeValue("М")]
        М,

        [DefaultLocalizeValue("Приямок")]
        Приямок
    }
}
