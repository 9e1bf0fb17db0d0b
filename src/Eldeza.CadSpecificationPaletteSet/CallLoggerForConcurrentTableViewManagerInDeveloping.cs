/*
 * Wraps one object that serves as a subscriber to top-level data cache changes, a table-view
 * manager and a disposable, and writes a log entry around each call passed to it. The constructor
 * casts the value once per interface into separate fields. Every public method logs an entry line
 * with its arguments, times the forwarded call with a stopwatch, and logs the elapsed
 * milliseconds. A failing call is logged as a warning and then rethrown unchanged, so the wrapper
 * never swallows an error.
 */
#pragma warning disable
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet {

    using TableViewManager = Eldeza.EventBroker.IConcurrentEventSubscriber;
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.EventBroker.Strategies;
    using ITableViewDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>;

    /// <summary>
    /// With DebuggerStepThroughAttribute, stepping in passes over this logging code.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentTableViewManagerInDeveloping : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, IConcurrentTableViewManager
    {
        /// <summary>
        /// One cast per implemented interface; an object lacking any of them is rejected here with
        /// InvalidCastException instead of failing on first use.
        /// </summary>
        internal CallLoggerForConcurrentTableViewManagerInDeveloping(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Without these checks a null value would cast cleanly into all four fields and would
            // fail only at the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentTableViewManager)__value;
            __item3 = (System.IDisposable)__value;
        }

        private readonly Prisarix.Common.Logging.ILogger _logger;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        private readonly Eldeza.CadSpecificationPaletteSet.IConcurrentTableViewManager __item2;

        private readonly System.IDisposable __item3;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // The logged name omits this class's CallLoggerFor prefix.
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewManagerInDeveloping.OnRaise";
            var argumentsBuilder = new StringBuilder();
            // A null pack concatenates as an empty string, so the argument text is then just "pack
            // = ".
            argumentsBuilder.Append(@"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = " + pack + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // Only the synchronous part is timed: the stopwatch stops once the Task is returned,
            // and the return entry logs that Task object, not its eventual outcome.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
   
                return result;
            }
            catch (Exception exception)
            {
                // Faults that occur inside the returned Task are not caught here; only exceptions
                // thrown before the return are logged, and throw; preserves their stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void ShowTableViewFor(Eldeza.ModelsRepository.DataProvider.ViewId tableViewId)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewManagerInDeveloping.ShowTableViewFor";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append(@"Eldeza.ModelsRepository.DataProvider.ViewId tableViewId = " + tableViewId + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // ShowTableViewFor and RemoveTableView both go through the table-view-manager cast
                // of the same object; their return entries log only the elapsed time.
                __item2.ShowTableViewFor(tableViewId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void RemoveTableView(Eldeza.ModelsRepository.DataProvider.ViewId tableViewId)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewManagerInDeveloping.RemoveTableView";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append(@"Eldeza.ModelsRepository.DataProvider.ViewId tableViewId = " + tableViewId + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                __item2.RemoveTableView(tableViewId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void Dispose()
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewManagerInDeveloping.Dispose";
            var argumentsBuilder = new StringBuilder();
            // With no parameters the builder stays empty, so {Arguments} logs an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Every Dispose call is forwarded, so repeat handling is up to the wrapped object.
                __item3.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
