using Eldeza.Localization;
using Eldeza.ReportGenerator.Resources;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Результат формирования отчета.
/// </summary>
[LocalizeEnum(typeof(Strings), "ReportGeneratingResult")]
public enum ReportGeneratingResult
{
    /// <summary>
    /// Отчет сформирован.
    /// </summary>
    [LocalizeEnumMember("Ok")]
    Ok,

    /// <summary>
    /// Путь к шаблону не задан.
    /// </summary>
    [LocalizeEnumMember("TemplateFileNotSet")]
    TemplateFileNotSet,

    /// <summary>
    /// Файл шаблона не найден.
    /// </summary>
    [LocalizeEnumMember("TemplateFileNotFound")]
    TemplateFileNotFound,

    /// <summary>
    /// В шаблоне нет ни одной таблицы.
    /// </summary>
    [LocalizeEnumMember("TemplateDoesNotContainAnyTables")]
    TemplateDoesNotContainAnyTables,

    /// <summary>
    /// В первой таблице шаблона нет строки заголовка и строки-образца для данных.
    /// </summary>
    [LocalizeEnumMember("FirstTableOfTemplateDoesNotContainEnoughRows")]
    FirstTableOfTemplateDoesNotContainEnoughRows,

    /// <summary>
    /// Документ не удалось сформировать.
    /// </summary>
    [LocalizeEnumMember("FailedToGenerateDocument")]
    FailedToGenerateDocument
}
