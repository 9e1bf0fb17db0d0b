/*
 * Wraps one object that is both IAsyncDisposable and IConcurrentTableViewRebuildController, and
 * logs each call to DisposeAsync and EnqueueTableViewForRebuild before forwarding it. Each method
 * logs its call at debug level and times the forwarded call. It then logs the result, or plain
 * completion for disposal, with the elapsed milliseconds. If the forwarded call throws, it logs a
 * warning with the exception and rethrows it unchanged.
 */
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableViewRebuildController : IAsyncDisposable, IConcurrentTableViewRebuildController
{
    #region Fields

    private readonly IAsyncDisposable __item0;
    private readonly IConcurrentTableViewRebuildController __item1;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    /// <summary>
    /// The same object is cast to both interfaces. A value that lacks either interface fails here
    /// with an InvalidCastException, not at its first call.
    /// </summary>
    internal CallLoggerForConcurrentTableViewRebuildController(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IAsyncDisposable)__value;
        __item1 = (IConcurrentTableViewRebuildController)__value;
    }

    #endregion

    #region Public

    public async ValueTask DisposeAsync()
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewRebuildController.DisposeAsync";

        var arguments = new StringBuilder();

        // DisposeAsync takes no arguments, so the builder stays empty and the entry shows an empty
        // argument list.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // Because this call is awaited, the elapsed time includes asynchronous completion, and
            // a fault in the returned task reaches the catch block below.
            await __item0.DisposeAsync().ConfigureAwait(false);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    public TableViewRebuildTag EnqueueTableViewForRebuild(ViewId viewId)
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewRebuildController.EnqueueTableViewForRebuild";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {viewId} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var tableViewRebuildTag = __item1.EnqueueTableViewForRebuild(viewId);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, tableViewRebuildTag, stopwatch.ElapsedMilliseconds);

            return tableViewRebuildTag;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    #endregion
}
