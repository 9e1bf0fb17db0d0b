/*
 * Logging decorator around another table-to-block export step. Export writes a debug entry that
 * names the call and each argument, times the forwarded call, and logs the returned table block
 * with the elapsed milliseconds. Any exception is logged as a warning with its details and
 * rethrown unchanged, so callers see the same behaviour as with the wrapped step.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadExportToDwg.Commands.Tables;

/// <summary>
///     Экспортирует табличные значения проецирования в блок документа DWG. Безопасна при вызове потоками с закрытой
///     базой данных.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentTableToBlockExportStep : IConcurrentTableToBlockExportStep
{
    /// <summary>
    /// The wrapped step performs the export; this class adds only logging around it.
    /// </summary>
    readonly IConcurrentTableToBlockExportStep __value;

    private readonly ILogger _logger;

    /// <summary>
    ///     Конструктор.
    /// </summary>
    internal CallLoggerForConcurrentTableToBlockExportStep(IConcurrentTableToBlockExportStep __value, ILogger logger)
    {
        // Both dependencies are checked up front, so a missing one fails at construction rather
        // than on the first export.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        this.__value = __value;
    }

    /// <inheritdoc cref="IConcurrentTableToBlockExportStep.Export{TInput}(CadController,CadDatabaseCookie,TableExportData{TInput}, IConcurrentTableExportStructureComposer{TInput},TablePaging,IExportToDwgReportCollector)" />
    public TableBlock Export<TInput>(CadController cadController, CadDatabaseCookie destinationDatabase, TableExportData<TInput> tableData, IConcurrentTableExportStructureComposer<TInput> composer, TablePaging paging, IExportToDwgReportCollector reportCollector)
        where TInput : class
    {
        var __methodName = "Eldeza.CadExportToDwg.Commands.Tables.ConcurrentTableToBlockExportStep.Export";
        var __arguments = new System.Text.StringBuilder();
        // The controller is recorded as fixed text instead of its value, because the text notes it
        // as a ref-like type without a ToString method.
        __arguments.Append("Eldeza.CadViewEntities.CadController cadController = RefLike type without ToString() method ");
        // The remaining arguments are interpolated, so their ToString output, including any
        // generic TInput data, goes into the debug entry.
        __arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
        __arguments.Append($"Eldeza.ExportViewToDwg.BasicData.TableExportData<TInput> tableData = {tableData} ");
        __arguments.Append($"Eldeza.CadExportToDwg.Commands.Tables.IConcurrentTableExportStructureComposer<TInput> composer = {composer} ");
        __arguments.Append($"Eldeza.CadViewDocuments.TablePaging paging = {paging} ");
        __arguments.Append($"Eldeza.CadExportToDwg.Commands.ExportInfrastructure.IExportToDwgReportCollector reportCollector = {reportCollector} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // All six arguments pass through in the same order, and the generic TInput is
            // forwarded as it is.
            var __result = __value.Export(cadController, destinationDatabase, tableData, composer, paging, reportCollector);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // Rethrowing with a bare throw keeps the original stack trace.
            throw;
        }
    }
}
