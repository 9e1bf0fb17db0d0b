namespace Eldeza.ReportGenerator.Visualization;

using System.Data;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

/// <summary>
/// The call logger for <see cref="IConcurrentInteractiveReportGenerator"/> interface.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInteractiveReportGenerator : IConcurrentInteractiveReportGenerator
{
    #region Constructors

    /// <summary>
    /// Initializes new instance of <see cref="CallLoggerForConcurrentInteractiveReportGenerator"/> class.
    /// </summary>
    /// <param name="__value">The <see cref="IConcurrentInteractiveReportGenerator"/> instance.</param>
    /// <param name="logger">The logger.</param>
    internal CallLoggerForConcurrentInteractiveReportGenerator(IConcurrentInteractiveReportGenerator __value, ILogger logger)
    {
        // Both checks run before assignment; a null target or logger fails at construction rather
        // than on the first logged call.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    #endregion


    #region Fields

    /// <summary>
    /// The proxy target.
    /// </summary>
    private readonly IConcurrentInteractiveReportGenerator __item0;

    /// <summary>
    /// The logger.
    /// </summary>
    private readonly ILogger _logger;

    #endregion

    #region IConcurrentInteractiveReportGenerator

    /// <summary>
    /// Creates Microsoft Word report and allows user to decide what to do with this report.
    /// </summary>
    /// <param name="dataTable">The data table to be processed.</param>
    /// <param name="templateData">The template to group and color data in report.</param>
    /// <param name="isColumnDisplayed">The value that represents if corresponding column must be displayed.</param>
    /// <param name="processReportResult">The method to be called with result of report processing.</param>
    public void ReportToWord(DataTable dataTable, TemplateData templateData, Predicate<string> isColumnDisplayed, IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult)
    {
        // The name refers to the wrapped implementation, so log entries point to the real
        // generator rather than this proxy.
        const string __methodName = "Eldeza.ReportGenerator.Visualization.ConcurrentInteractiveReportGenerator.ReportToWord";
        StringBuilder __sb = new StringBuilder();
        // Arguments are formatted with their default ToString, so the table and delegates usually
        // log their type names rather than their contents.
        __sb.Append($"System.Data.DataTable dataTable = {dataTable} ");
        __sb.Append($"Eldeza.ReportGenerator.TemplateData templateData = {templateData} ");
        __sb.Append($"System.Predicate<string> isColumnDisplayed = {isColumnDisplayed} ");
        __sb.Append($"Eldeza.ReportGenerator.IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult = {processReportResult} ");
        // The argument text is built before the call and on every call, whether or not debug
        // logging is enabled.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        // The stopwatch starts after the entry log, so the elapsed time covers only the wrapped
        // call.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.ReportToWord(dataTable, templateData, isColumnDisplayed, processReportResult);
            __stopwatch.Stop();
            // Elapsed time is logged only on success; a throwing call logs the exception without a
            // duration.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            // The exception is logged at warning level and then rethrown with its original stack,
            // so callers see the same failure as without the proxy.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    /// <summary>
    /// Creates Microsoft Excel report and allows user to decide what to do with this report
    /// </summary>
    /// <param name="dataTable">The table with report data.</param>
    /// <param name="isColumnDisplayed">The value that represents if corresponding column must be displayed.</param>
    /// <param name="processReportResult">The method to be called with result of report processing.</param>
    public void ReportToExcel(DataTable dataTable, Predicate<string> isColumnDisplayed, IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult)
    {
        // The name refers to the wrapped implementation, so log entries point to the real
        // generator rather than this proxy.
        const string __methodName = "Eldeza.ReportGenerator.Visualization.ConcurrentInteractiveReportGenerator.ReportToExcel";
        StringBuilder __sb = new StringBuilder();
        __sb.Append($"System.Data.DataTable dataTable = {dataTable} ");
        __sb.Append($"System.Predicate<string> isColumnDisplayed = {isColumnDisplayed} ");
        __sb.Append($"Eldeza.ReportGenerator.IConcurrentInteractiveReportGenerator.ProcessReportResult processReportResult = {processReportResult} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        // The timing covers only the wrapped call, not building the argument text.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.ReportToExcel(dataTable, isColumnDisplayed, processReportResult);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            // The exception is logged and then rethrown unchanged, so this wrapper never swallows
            // a failure.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    #endregion
}
