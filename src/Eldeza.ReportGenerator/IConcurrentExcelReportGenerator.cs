using System;
using System.Data;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Формирует отчеты Excel; может использоваться из нескольких потоков.
/// </summary>
public interface IConcurrentExcelReportGenerator
{
    /// <summary>
    /// Формирует книгу Excel из таблицы данных.
    /// </summary>
    /// <param name="pathToDestination"> Путь к создаваемой книге. </param>
    /// <param name="dataTable"> Таблица данных. </param>
    /// <param name="isColumnDisplayed"> Выводится ли столбец с данным именем в книгу. </param>
    /// <returns> Результат формирования отчета. </returns>
    ReportGeneratingResult TryGenerateExcel(string pathToDestination,
                                            DataTable dataTable,
                                            Predicate<string> isColumnDisplayed);
}
