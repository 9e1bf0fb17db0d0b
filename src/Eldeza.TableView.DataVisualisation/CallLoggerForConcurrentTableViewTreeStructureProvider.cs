/*
 * Wraps one object that is both a table view tree-structure provider and a subscriber to data
 * cache change events for table view content. It logs calls to CalculateTreeStructure and to the
 * explicitly implemented OnRaise before forwarding them. The constructor casts the single object
 * to each interface the proxy exposes. Each forwarded method logs its arguments at debug level,
 * times the inner call, and logs the returned value with the elapsed milliseconds. On an exception
 * it logs a warning and rethrows.
 */
using System.Text;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.DataVisualisation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableViewTreeStructureProvider : IConcurrentTableViewTreeStructureProvider,
    IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber
{
    #region Fields

    private readonly IConcurrentEventSubscriber __item0;
    private readonly IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy> __item1;
    private readonly IConcurrentTableViewTreeStructureProvider __item2;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    /// <summary>
    /// The casts happen once, here. A value that does not implement all three interfaces fails with
    /// an InvalidCastException at construction, before any call is logged.
    /// </summary>
    internal CallLoggerForConcurrentTableViewTreeStructureProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentEventSubscriber)__value;
        __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>)__value;
        __item2 = (IConcurrentTableViewTreeStructureProvider)__value;
    }

    #endregion

    #region Public

    /// <summary>
    /// This method is implemented explicitly, so it can be reached only through the generic
    /// subscriber interface, not through the proxy's own type.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise
        (EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewTreeStructureProvider.OnRaise";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> {nameof(pack)} = {pack} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // OnRaise is not awaited. The stopwatch stops as soon as the task is returned, so the
            // logged time covers only the synchronous part. The logged return value is the task
            // object, not its outcome, and an exception that faults the task later never reaches
            // the catch block below.
            var task = __item1.OnRaise(pack);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, task, stopwatch.ElapsedMilliseconds);

            return task;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    public TableViewResult<TableViewTreeStructure> CalculateTreeStructure(TableViewContent tableViewContent, CancellationToken cancellationToken)
    {
        const string MethodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewTreeStructureProvider.CalculateTreeStructure";

        var arguments = new StringBuilder();

        arguments.Append($"Eldeza.ModelsRepository.DataCache.TableViewContent {nameof(tableViewContent)} = {tableViewContent} ");
        arguments.Append($"System.Threading.CancellationToken {nameof(cancellationToken)} = {cancellationToken} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // Cancellation is left to the wrapped provider; here the token is only formatted and
            // passed through.
            var tableViewTreeStructureResult = __item2.CalculateTreeStructure(tableViewContent, cancellationToken);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, tableViewTreeStructureResult, stopwatch.ElapsedMilliseconds);

            return tableViewTreeStructureResult;
        }
        catch (Exception exception)
        {
            // If cancellation surfaces as an exception, it is logged as a warning like any other
            // failure.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }

    #endregion
}
