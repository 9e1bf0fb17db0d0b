/*
 * Wraps an IConcurrentTableViewContentProvider and forwards GetContent to it unchanged. The view
 * id is logged at debug level before the call, and the returned result and elapsed milliseconds
 * are logged after it. Any exception from the inner provider is logged as a warning and rethrown
 * as is.
 */
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableViewContentProvider : IConcurrentTableViewContentProvider
{
    #region Fields

    private readonly IConcurrentTableViewContentProvider __item0;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    internal CallLoggerForConcurrentTableViewContentProvider(IConcurrentTableViewContentProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    #endregion

    #region Public

    public TableViewResult<TableViewContent> GetContent(ViewId viewId)
    {
        // Log entries name the method by this fixed string, not by this proxy's own type name.
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewContentProvider.GetContent";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {viewId} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var tableViewContentResult = __item0.GetContent(viewId);

            stopwatch.Stop();

            // The logged value is the result object whether or not it holds content. A status such
            // as unavailable comes back here as a normal return, so it is logged at debug level
            // and not as a warning.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, tableViewContentResult, stopwatch.ElapsedMilliseconds);

            return tableViewContentResult;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    #endregion
}
