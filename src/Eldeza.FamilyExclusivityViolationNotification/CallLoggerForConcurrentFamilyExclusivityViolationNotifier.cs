/*
 * Wraps one subscriber object behind the same event-subscriber and disposal interfaces it
 * implements, and logs every call that passes through. The constructor casts that single object to
 * each interface it forwards, keeping one typed field per interface, all pointing at the same
 * object. Each forwarding method writes a Debug line with its arguments, starts a stopwatch, calls
 * the matching field, then logs the returned value and elapsed milliseconds. An exception thrown
 * during that call is logged as a Warning and rethrown unchanged. The wrapper has no mutable state
 * of its own, so callers' ordering and concurrency reach the wrapped object as they are.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.EventBroker.Strategies;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.FamilyExclusivityViolationNotification
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these logging bodies rather than stopping
    /// inside them.
    /// </summary>
    [InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForConcurrentFamilyExclusivityViolationNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectFamilyFacadesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        // All seven __item fields refer to the same object passed to the constructor, each typed
        // as one interface so the matching explicit implementation can forward to it without
        // casting on every call.
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        // Differs from the other subscriber fields in its publish strategy type argument, straight
        // publish instead of timer. That difference is what makes it a distinct interface with its
        // own OnRaise below.
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectFamilyFacadesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
        // Only Dispose uses this view of the wrapped object, so disposing the wrapper disposes the
        // wrapped object.
        private readonly global::System.IDisposable __item6;
        // Shared by every method. The stopwatch and argument text are locals, so concurrent calls
        // meet only inside the logger and the wrapped object.
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        // Takes the object to wrap as a plain object, plus the logger that records each forwarded
        // call.
        internal CallLoggerForConcurrentFamilyExclusivityViolationNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Checked before the casts, because a reference cast of null succeeds and would leave
            // every field null. A missing object would then only surface at the first forwarded
            // call.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            // Each explicit cast throws InvalidCastException if the object lacks that interface.
            // An object that does not implement all seven is therefore refused at construction,
            // before the wrapper can be used.
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectFamilyFacadesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item5 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item6 = (global::System.IDisposable)__value;
        }
        
        // Explicit implementation, reachable only through this interface type; forwards family
        // facade data entries to __item1.
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // All five OnRaise wrappers write this same method name text, so these log lines do
            // not show which data entry type the event came from.
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.OnRaise";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            // Interpolation formats pack through its ToString, and a null pack becomes empty text.
            // The text is built before the logger call, whatever level the logger is set to.
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            // Started after the entry log line, so the time spent writing that line is not counted
            // in the elapsed time.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The Task is returned, not awaited. The stopwatch measures only until the wrapped
                // OnRaise hands back its Task, so work that continues inside that Task is not
                // timed.
                System.Threading.Tasks.Task __return = __item1.OnRaise(pack);
                __stopwatch.Stop();
                // ElapsedMilliseconds is whole milliseconds, truncated, so a call taking 0.8 ms
                // logs 0. ReturnValue logs the Task object itself, not a result of the work.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __return, __stopwatch.ElapsedMilliseconds);
                return __return;
            }
            catch (System.Exception __exception)
            {
                // Only exceptions thrown before the wrapped method returns its Task reach this
                // catch. A failure stored inside the returned Task passes through here without a
                // log line.
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the wrapped object's failure as they would without the wrapper.
                throw;
            }
            
        }
        
        // Forwards project family exclusivity violation entries to __item2, with the same logging,
        // timing and rethrow steps as the wrapper above.
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation.IProjectFamilyExclusivityViolationData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.OnRaise";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever __item2 returns, including null, is logged and handed back unchanged.
                System.Threading.Tasks.Task __return = __item2.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __return, __stopwatch.ElapsedMilliseconds);
                return __return;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
            
        }
        
        // Forwards product data entries to __item3; timing covers only the synchronous part of the
        // call, as in the other OnRaise wrappers.
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.OnRaise";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Threading.Tasks.Task __return = __item3.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __return, __stopwatch.ElapsedMilliseconds);
                return __return;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
            
        }
        
        // Forwards project family facades entries to __item4. This interface carries the straight
        // publish strategy instead of the timer one, so it stays a separate implementation even
        // though the body matches the others.
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectFamilyFacadesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.OnRaise";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Threading.Tasks.Task __return = __item4.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __return, __stopwatch.ElapsedMilliseconds);
                return __return;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
            
        }
        
        // Forwards product view entries to __item5. All five OnRaise wrappers take the same
        // EventPack argument type and differ only in which interface and field they use.
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.OnRaise";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Threading.Tasks.Task __return = __item5.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __return, __stopwatch.ElapsedMilliseconds);
                return __return;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
            
        }
        
        // Public, unlike the OnRaise wrappers, so Dispose can be called on the wrapper directly as
        // well as through IDisposable.
        public void Dispose()
        {
            string __method_name = "Eldeza.FamilyExclusivityViolationNotification.ConcurrentFamilyExclusivityViolationNotifier.Dispose";
            // Dispose takes no arguments, so the builder stays empty and the entry log line shows
            // an empty Arguments value.
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Disposes the wrapped object through __item6; the wrapper has nothing of its own
                // to release. Each call to this Dispose reaches the wrapped Dispose again.
                __item6.Dispose();
                __stopwatch.Stop();
                // Has no ReturnValue placeholder because Dispose returns void; only the elapsed
                // time is logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method_name, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                // Logged at Warning then rethrown, so a failed Dispose still fails for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
            
        }
    }
}
