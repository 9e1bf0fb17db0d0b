using System.Data;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Creates a report with user interaction; may be used from several threads.
/// </summary>
public interface IConcurrentInteractiveReportGenerator
{
    /// <summary>
    /// Receives the result of a report's creation.
    /// </summary>
    /// <param name="result"> The result of the report's creation. </param>
    delegate void ProcessReportResult(ReportGeneratingResult result);

    /// <summary>
    /// Creates a Word report of the table by the template.
    /// </summary>
    /// <param name="table"> The table. </param>
    /// <param name="templateData"> The template. </param>
    /// <param name="isColumnExported"> Tells whether a column goes into the report. </param>
    /// <param name="processReportResult"> Receives the result. </param>
    void ReportToWord(DataTable table, TemplateData templateData, Predicate<string> isColumnExported, ProcessReportResult processReportResult);

    /// <summary>
    /// Creates an Excel report of the table.
    /// </summary>
    /// <param name="table"> The table. </param>
    /// <param name="isColumnExported"> Tells whether a column goes into the report. </param>
    /// <param name="processReportResult"> Receives the result. </param>
    void ReportToExcel(DataTable table, Predicate<string> isColumnExported, ProcessReportResult processReportResult);
}
