using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;

using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// Вариант расположения шлейфа: сам шаблон или стоящий в нем прибор.
/// </summary>
/// <param name="unit">Помещенный в шаблон прибор, пустой для самого шаблона.</param>
public sealed class ControllerChoice(DbAsuNodeTemplateUnit unit)
{
    /// <summary>
    /// Готовый к выбору вариант, находящийся в самом шаблоне.
    /// </summary>
    public static ControllerChoice Cabinet { get; } = new(null);

    /// <summary>
    /// Помещенный в шаблон прибор, либо готовый к выбору пустой.
    /// </summary>
    public DbAsuNodeTemplateUnit Unit { get; } = unit;

    /// <summary>
    /// Наименование для вывода в списке.
    /// </summary>
    public string Text => Unit?.Title ?? AsuDbLocalizationDictionary.НеПодключен.GetLocalizedString();
}
