/*
 * Logs each Build call on a wrapped IConcurrentTableViewsExportDataBuilder. The arguments are
 * logged at Debug before the call, and the returned list and elapsed milliseconds at Debug after
 * it. Any exception is logged at Warning before it is rethrown. Results and exceptions pass
 * through unchanged, so callers see the wrapped builder's behaviour.
 */
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentTableViewsExportDataBuilder : IConcurrentTableViewsExportDataBuilder
{
    private readonly IConcurrentTableViewsExportDataBuilder __item;
    private readonly ILogger _logger;

    /// <summary>
    /// Neither argument may be null, and each is rejected separately with ArgumentNullException.
    /// </summary>
    internal CallLoggerForConcurrentTableViewsExportDataBuilder(IConcurrentTableViewsExportDataBuilder __value, ILogger logger)
    {
        _ = __value ?? throw new ArgumentNullException(nameof(__value));
        _ = logger ?? throw new ArgumentNullException(nameof(logger));
        _logger = logger;
        this.__item = __value;
    }

    public ConstantList<PlacedTableExportData<TableViewExportContent>> Build(IRepositoryReadAccess readAccess, IReadOnlyProductView targetView)
    {
        // The logged method name is a fixed string and is not taken from the wrapped instance's
        // runtime type.
        const string MethodName = "Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews.ConcurrentTableViewsExportDataBuilder.Build";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Views.IReadOnlyProductView {nameof(targetView)} = {targetView} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item.Build(readAccess, targetView);
            stopwatch.Stop();
            // The result goes to the logger as a template value, so how the list appears depends
            // on the logger's formatting.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The same exception is rethrown with its stack trace intact, after the Warning entry
            // is written.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}
