/*
 * Wraps an IConcurrentTableViewDocumentRowsProvider and forwards GetDocumentRows with the same
 * content and token. The arguments are logged at debug level and the inner call is timed. The
 * result and elapsed milliseconds are logged on return. An exception is logged as a warning and
 * rethrown, so the caller sees the inner provider's behaviour unchanged.
 */
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableViewDocumentRowsProvider : IConcurrentTableViewDocumentRowsProvider
{
    #region Fields

    private readonly IConcurrentTableViewDocumentRowsProvider __item0;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    internal CallLoggerForConcurrentTableViewDocumentRowsProvider(IConcurrentTableViewDocumentRowsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    #endregion

    #region Public

    public TableViewResult<TableViewDocumentRows> GetDocumentRows(TableViewContent tableViewContent, CancellationToken cancellationToken)
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewDocumentRowsProvider.GetDocumentRows";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.ModelsRepository.DataCache.TableViewContent {nameof(tableViewContent)} = {tableViewContent} ");
        // The token is formatted with the struct's default ToString, so the entry records only
        // that a token was passed, not whether it is cancelled.
        arguments.Append($"System.Threading.CancellationToken {nameof(cancellationToken)} = {cancellationToken} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var tableViewDocumentRowsResult = __item0.GetDocumentRows(tableViewContent, cancellationToken);

            // The elapsed time covers only the inner call, not the argument formatting or the
            // debug logging before it.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, tableViewDocumentRowsResult, stopwatch.ElapsedMilliseconds);

            return tableViewDocumentRowsResult;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    #endregion
}
