using System;
using System.Data;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Формирует отчеты Word по шаблону; может использоваться из нескольких потоков.
/// </summary>
public interface IConcurrentWordReportGenerator
{
    /// <summary>
    /// Формирует документ Word из шаблона и заполняет первую таблицу шаблона строками таблицы данных.
    /// </summary>
    /// <param name="pathToDestination"> Путь к создаваемому документу. </param>
    /// <param name="dataTable"> Таблица данных. </param>
    /// <param name="templateData"> Данные шаблона. </param>
    /// <param name="isColumnDisplayed"> Выводится ли столбец с данным именем в документ. </param>
    /// <returns> Результат формирования отчета. </returns>
    ReportGeneratingResult TryGenerateWord(string pathToDestination,
                                           DataTable dataTable,
                                           TemplateData templateData,
                                           Predicate<string> isColumnDisplayed);

    /// <summary>
    /// Возвращает заголовок шаблона Word или пустую строку.
    /// </summary>
    /// <param name="pathToTemplate"> Путь к шаблону. </param>
    string GetWordTemplateTitleOrEmpty(string pathToTemplate);
}
