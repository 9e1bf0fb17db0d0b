/*
 * Logging decorator around another table-view structure composer. Compose logs the call and its
 * argument at debug level and forwards it to the wrapped instance. It then logs the result with
 * the elapsed milliseconds, or logs the exception as a warning and rethrows it.
 */
using Eldeza.CadExportToDwg.Commands.Tables;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Eldeza.TableView.Render;
using Prisarix.Common.Logging;

namespace Eldeza.CadExportToDwg.Commands.TableReferences;

/// <summary>
///     Формирует структуру содержимого таблиц проецирования. Безопасен при обращении из различных потоков.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentTableViewExportStructureComposer : IConcurrentTableExportStructureComposer<TableViewExportContent>
{
    /// <summary>
    /// The wrapped composer does the actual work, and every call is forwarded to it unchanged.
    /// </summary>
    readonly IConcurrentTableExportStructureComposer<TableViewExportContent> __value;

    private readonly ILogger _logger;

    /// <summary>
    ///     Конструктор.
    /// </summary>
    internal CallLoggerForConcurrentTableViewExportStructureComposer(IConcurrentTableExportStructureComposer<TableViewExportContent> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        this.__value = __value;
    }

    /// <inheritdoc cref="IConcurrentTableExportStructureComposer{TInput}.Compose(TInput)" />
    public TableRenderStructure Compose(TableViewExportContent input)
    {
        // The logged name is that of the decorated class rather than this wrapper, so log entries
        // name the real implementation.
        var __methodName = "Eldeza.CadExportToDwg.Commands.TableReferences.ConcurrentTableViewExportStructureComposer.Compose";
        var __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Eldeza.ExportViewToDwg.BasicData.TableViewExportContent input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // The stopwatch is stopped only on success, so entries for failures carry no elapsed time.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __value.Compose(input);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw keeps the original stack trace for callers.
            throw;
        }
    }
}
