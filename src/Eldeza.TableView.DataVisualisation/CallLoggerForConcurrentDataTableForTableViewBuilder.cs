/*
 * Wraps an IConcurrentDataTableForTableViewBuilder and forwards Build to it unchanged, adding
 * logging around the call. Each call logs its arguments at debug level and times the inner call
 * with a stopwatch. It then logs the returned structure and the elapsed milliseconds at debug
 * level. If the inner call throws, it logs a warning with the exception and rethrows it, so
 * callers get the same result or exception as they would without the wrapper.
 */
using System.Text;
using Eldeza.Interceptors;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDataTableForTableViewBuilder : IConcurrentDataTableForTableViewBuilder
{
    #region Fields

    private readonly IConcurrentDataTableForTableViewBuilder __item0;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    internal CallLoggerForConcurrentDataTableForTableViewBuilder(IConcurrentDataTableForTableViewBuilder __value, ILogger logger)
    {
        // Both the wrapped builder and the logger are checked before either one is stored.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    #endregion

    #region Public

    public DataTableBuildStructure Build(TableViewTreeStructure tableViewTreeStructure, CancellationToken cancellationToken)
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentDataTableForTableViewBuilder.Build";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure {nameof(tableViewTreeStructure)} = {tableViewTreeStructure} ");
        arguments.Append($"System.Threading.CancellationToken {nameof(cancellationToken)} = {cancellationToken} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var tableViewContent = __item0.Build(tableViewTreeStructure, cancellationToken);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, tableViewContent, stopwatch.ElapsedMilliseconds);

            return tableViewContent;
        }
        catch (Exception exception)
        {
            // On this path the stopwatch is left running and no elapsed time is logged. The bare
            // throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    #endregion
}
