using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Выбранный контроллер. Пустой выбор — кабина: сигнал не подключен ни к одному контроллеру.
/// </summary>
/// <param name="unit">
/// Выбранная установка контроллера; <c>null</c> — кабина.
/// </param>
public sealed class ControllerChoice(DbAsuNodeTemplateUnit? unit)
{
    /// <summary>
    /// Кабина — пустой выбор в выпадающем списке контроллеров.
    /// </summary>
    public static ControllerChoice Cabinet { get; } = new(null);

    /// <summary>
    /// Выбранная установка контроллера; null — кабина.
    /// </summary>
    public DbAsuNodeTemplateUnit? Unit { get; } = unit;

    /// <summary>
    /// Имя для выпадающего списка: наименование установки шаблона либо, для кабины, —
    /// «не подключен».
    /// </summary>
    public string Text => Unit?.Title ?? AsuDbLocalizationDictionary.НеПодключен.GetLocalizedString();
}
