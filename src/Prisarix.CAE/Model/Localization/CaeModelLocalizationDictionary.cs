/*
 * Declares the localization keys of the CAE model as enum members, each paired through an
 * attribute with a default string, with the enum registered under the dictionary name given in its
 * own attribute.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Model.Localization
{
    /// <summary>
    /// Словарь локализации модели САПР.
    /// </summary>
    [LocalizationEnum("CaeModelLocalizationDictionary")]
    public enum CaeModelLocalizationDictionary
    {
        [DefaultLocalizeValue("Category26 db object root")]
        Category26_DbObjectRoot,

        [DefaultLocalizeValue("Вы подвердите удаление данных по un")]
        ВыПодвердитеУдалениеДанныхПоUn,

        [DefaultLocalizeValue("Коэффициент запаса прочности")]
        КоэффициентЗапасаПрочности,

        [DefaultLocalizeValue("Пусто")]
        Пусто
    }
}
