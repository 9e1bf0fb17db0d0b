using System;
using System.Collections.Generic;
using System.Data;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Сессия формирования документа Word; при освобождении документ сохраняется и закрывается.
/// </summary>
internal interface IWordReportSession : IDisposable
{
    /// <summary>
    /// Подставляет значения свойств документа на места их полей и имен.
    /// </summary>
    /// <param name="customProperties"> Имена свойств и их значения. </param>
    void SetCustomProperties(Dictionary<string, string> customProperties);

    /// <summary>
    /// Заполняет первую таблицу документа строками таблицы данных.
    /// </summary>
    /// <param name="dataTable"> Таблица данных. </param>
    /// <param name="isColumnDisplayed"> Выводится ли столбец с данным именем в документ. </param>
    /// <exception cref="ReportSessionException"> В документе нет таблицы или в ней меньше двух строк. </exception>
    void FillTable(DataTable dataTable,
                   Predicate<string> isColumnDisplayed);
}
