/*
 * Wraps an event handler for table-view-opened events and logs each call to it. The constructor
 * checks both arguments, keeps the logger and casts the given object to the plain and the generic
 * subscriber interface. OnRaise writes a debug entry with the method name and the pack, times the
 * synchronous call to the wrapped handler, logs the returned task with the elapsed time, and hands
 * back that same task.
 */
#pragma warning disable
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet {

    using Eldeza.EventBroker;
    using Eldeza.EventBroker.Strategies;
    using TData = Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData;

    /// <summary>
    /// Logs calls to the handler for table-view-opened events. The handler is not disposed by this
    /// wrapper.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentTableViewOpenedHandler : Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.TableViewOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        internal CallLoggerForConcurrentTableViewOpenedHandler(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both null checks run before any cast, so a null value fails here with its argument
            // name instead of failing later in a cast.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // The same object is cast to both interfaces, so an object that lacks either one makes
            // the constructor throw InvalidCastException and no wrapper is built.
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.TableViewOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        private readonly Prisarix.Common.Logging.ILogger _logger;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.TableViewOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        /// <summary>
        /// The logged time and result reflect the task as it was returned, so any later completion
        /// or fault of that task is not recorded.
        /// </summary>
        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.Specification.TableViewOpenedEventArgs> pack)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewOpenedHandler.OnRaise";
            var argumentsBuilder = new StringBuilder();
            // String concatenation turns a null pack into empty text, so the entry still reads
            // "pack = " with nothing after it.
            argumentsBuilder.Append(@"Eldeza.EventBroker.EventPack<Eldeza.Specification.TableViewOpenedEventArgs> pack = " + pack + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The pack goes to the wrapped handler unchanged, through the generic interface.
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                // ElapsedMilliseconds counts whole milliseconds, so a handler that returns after
                // 0.4 ms is logged as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
   
                return result;
            }
            catch (Exception exception)
            {
                // Exceptions thrown synchronously are logged at warning level and rethrown with
                // their original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
