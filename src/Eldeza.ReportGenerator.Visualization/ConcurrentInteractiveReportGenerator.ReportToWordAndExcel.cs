namespace Eldeza.ReportGenerator.Visualization;

using System.Data;

/// <summary>
/// The reports the user asks for: the destination is asked first, then the report is made, its
/// result handed on, and a made report opened if the user wants to.
/// </summary>
internal sealed partial class ConcurrentInteractiveReportGenerator
{
    /// <inheritdoc />
    public void ReportToWord(DataTable table, TemplateData templateData, Predicate<string> isColumnExported,
        IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult)
    {
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(templateData);
        Guard.ThrowIf.Argument.IsNull(isColumnExported);
        Guard.ThrowIf.Argument.IsNull(processReportResult);

        // The template's title is the suggested file name.
        if (!GetDestinationPath(WordFilesFilter, out var destinationPath,
                _wordReportGenerator.GetWordTemplateTitleOrEmpty(templateData.Path)))
            return;

        Report(destinationPath,
            _wordReportGenerator.TryGenerateWord(destinationPath, table, templateData, isColumnExported),
            processReportResult);
    }

    /// <inheritdoc />
    public void ReportToExcel(DataTable table, Predicate<string> isColumnExported,
        IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult)
    {
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(isColumnExported);
        Guard.ThrowIf.Argument.IsNull(processReportResult);

        if (!GetDestinationPath(ExcelFilesFilter, out var destinationPath))
            return;

        Report(destinationPath, _excelReportGenerator.TryGenerateExcel(destinationPath, table, isColumnExported),
            processReportResult);
    }

    /// <summary>
    /// Hands the result on and offers to open a made report.
    /// </summary>
    private void Report(string reportPath, ReportGeneratingResult result,
        IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult)
    {
        processReportResult(result);
        if (result == ReportGeneratingResult.Ok)
            OpenReportIfUserWantsTo(reportPath, _reportOpener.TryOpenReport);
    }
}
