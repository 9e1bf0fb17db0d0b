/*
 * Wraps one object that is at once a subscriber to top-level data cache changes, a specification
 * manager and a disposable, and logs each call passed through to it. The constructor casts the
 * single value to each of those interfaces and keeps one field per cast. Each public method logs
 * its name and arguments at debug level, starts a stopwatch, forwards the call to the matching
 * field, and logs the elapsed milliseconds on return. A thrown exception is logged as a warning
 * and rethrown unchanged, so callers see the same failure they would see without the wrapper.
 */
#pragma warning disable
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet {

    using SpecificationViewManager = Eldeza.EventBroker.IConcurrentEventSubscriber;
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.EventBroker.Strategies;
    using ITableViewDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>;

    /// <summary>
    /// DebuggerStepThroughAttribute makes the debugger pass over this wrapper's own code when
    /// stepping in.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentSpecificationManagerToBeDeleted : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, IConcurrentSpecificationManager
    {
        /// <summary>
        /// The value arrives as object and is cast once to each implemented interface, so a value
        /// missing any of them fails here with InvalidCastException rather than on a later call.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationManagerToBeDeleted(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks come before the casts because casting null to an interface succeeds,
            // which would leave every field null and defer the failure to a NullReferenceException
            // on the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentSpecificationManager)__value;
            __item3 = (System.IDisposable)__value;
        }

        private readonly Prisarix.Common.Logging.ILogger _logger;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        private readonly Eldeza.CadSpecificationPaletteSet.IConcurrentSpecificationManager __item2;

        private readonly System.IDisposable __item3;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // The logged name leaves out this wrapper's CallLoggerFor prefix, so log entries carry
            // that name instead of this class's name.
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationManagerToBeDeleted.OnRaise";
            var argumentsBuilder = new StringBuilder();
            // String concatenation turns a null pack into an empty string, so a null argument logs
            // as "pack = " followed by nothing instead of throwing; otherwise the text comes from
            // the pack's ToString.
            argumentsBuilder.Append(@"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = " + pack + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // The stopwatch covers only the synchronous part of OnRaise: it stops when the Task is
            // handed back, not when that Task completes, and the logged return value is the Task
            // object itself.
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
                // Only exceptions thrown before OnRaise returns its Task reach this catch; a fault
                // inside the returned Task goes to whoever awaits it without a warning here.
                // throw; keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void ShowSpecificationFor(Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationManagerToBeDeleted.ShowSpecificationFor";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append(@"Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId = " + specificationViewId + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // For these void calls the return entry carries only the elapsed time, and the
                // stopwatch is left running if the call throws.
                __item2.ShowSpecificationFor(specificationViewId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void RemoveSpecificationView(Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationManagerToBeDeleted.RemoveSpecificationView";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append(@"Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId = " + specificationViewId + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                __item2.RemoveSpecificationView(specificationViewId);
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
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationManagerToBeDeleted.Dispose";
            var argumentsBuilder = new StringBuilder();
            // Dispose takes no parameters, so the builder stays empty and {Arguments} is logged as
            // an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Each call to this Dispose is forwarded, so repeated disposal is left to the
                // wrapped object.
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
