/*
 * Logs each delivery of a specification-opened event to a wrapped subscriber. The call is recorded
 * at debug level with its event pack and forwarded unchanged. It is followed by a debug entry with
 * the returned Task and the elapsed milliseconds, or by a warning and a rethrow if the forwarding
 * call throws.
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

    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentSpecificationOpenedHandler : Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.SpecificationOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        /// <summary>
        /// The value is cast to both subscriber interfaces up front, so an object implementing only
        /// one of them is rejected at construction with InvalidCastException.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationOpenedHandler(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.SpecificationOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        private readonly Prisarix.Common.Logging.ILogger _logger;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Specification.SpecificationOpenedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.Specification.SpecificationOpenedEventArgs> pack)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationOpenedHandler.OnRaise";
            var argumentsBuilder = new StringBuilder();
            // A null pack is logged as an empty value, because string concatenation treats null as
            // empty.
            argumentsBuilder.Append(@"Eldeza.EventBroker.EventPack<Eldeza.Specification.SpecificationOpenedEventArgs> pack = " + pack + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Timing ends when the Task is returned; work still pending in it is not timed,
                // and it is not covered by the catch below.
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
   
                return result;
            }
            catch (Exception exception)
            {
                // throw; rethrows the same exception object with its stack trace after the warning
                // is written.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
