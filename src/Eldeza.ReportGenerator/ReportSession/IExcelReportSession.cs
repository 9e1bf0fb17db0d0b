using System;
using System.Data;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Сессия формирования книги Excel; при освобождении книга сохраняется и закрывается.
/// </summary>
internal interface IExcelReportSession : IDisposable
{
    /// <summary>
    /// Заполняет книгу: строка заголовков выводимых столбцов, затем строки таблицы данных.
    /// </summary>
    /// <param name="dataTable"> Таблица данных. </param>
    /// <param name="isColumnDisplayed"> Выводится ли столбец с данным именем в книгу. </param>
    void FillWorkbook(DataTable dataTable,
                      Predicate<string> isColumnDisplayed);
}
