/*
 * Wraps an object in logging proxies that expose the same event-subscriber and pipeline-controller
 * interfaces and pass each call on to it. Each proxy method logs the call and its arguments at
 * Debug level, times the forwarded call with a stopwatch, then logs the return value and elapsed
 * milliseconds. On an exception it logs a Warning and rethrows, so callers still see the original
 * failure. The constructor casts the wrapped object once to every interface the proxy implements,
 * so the target must support that whole set.
 */
using Eldeza.Container;
using System.Collections.Immutable;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.EventBroker.Strategies;
using Eldeza.EventBroker;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Bim.Descriptions;
using System.Text;
using System.Threading.Tasks;

namespace Eldeza.DescriptionRouters.PipelineImplementation
{
    using System;
    using System.Collections.Generic;
    using Prisarix.Common.Logging;
    using System.Linq;
    using Eldeza.Pipeline;
    using Eldeza.Functional;
    using Eldeza.ModelsRepository;
    using Prisarix.Common.Guard;
    using Eldeza.Bim;
    using Eldeza.Interceptors;

    #region __CallLoggerForConcurrentRepositoryDescriptionRouterIntegrator

    /// <summary>
    /// The debugger steps over these proxy methods, so stepping into a call lands in the wrapped
    /// object's code rather than in the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForConcurrentRepositoryDescriptionRouterIntegrator : IConcurrentEventSubscriber<object, RepositoryChangesEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        private readonly IConcurrentEventSubscriber __item0;
        /// <summary>
        /// Typed view of the wrapped object that OnRaise forwards to.
        /// </summary>
        private readonly IConcurrentEventSubscriber<object, RepositoryChangesEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// Both guards run before the casts, so a null value or logger fails with a guard exception
        /// instead of a cast error. A value missing either interface makes a cast throw
        /// InvalidCastException, so no partly built proxy is returned.
        /// </summary>
        internal CallLoggerForConcurrentRepositoryDescriptionRouterIntegrator(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<object, RepositoryChangesEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy>)__value;
        }

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.Events.RepositoryChangesEventArgs> @pack)
        {
            string _MethodName = "Eldeza.DescriptionRouters.PipelineImplementation.ConcurrentRepositoryDescriptionRouterIntegrator.OnRaise";
            
            StringBuilder _Arguments = new StringBuilder();
            // The pack is formatted through its own ToString by the interpolation, and this text
            // is built even when Debug output is switched off.
            _Arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.Events.RepositoryChangesEventArgs> pack = {@pack} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", _MethodName, _Arguments.ToString());

            // The stopwatch starts only after the call has been logged, so the time spent
            // formatting and logging the arguments is not counted.
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var @returnValue = __item1.OnRaise(@pack);
                // Timing stops when the wrapped OnRaise hands back its Task, so the logged
                // milliseconds cover only the synchronous part of the call, not the awaited work.
                _stopwatch.Stop();

                // The value logged here is the Task object itself, not a result of the work it
                // represents.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, @returnValue, _stopwatch.ElapsedMilliseconds);
                return @returnValue;
            }

            catch (System.Exception _Exception)
            {
                // Only exceptions thrown synchronously by OnRaise reach this handler; a fault
                // stored in the returned Task passes through without a Warning.
                _logger.Warning("{MethodName} throws {@Exception}", _MethodName, _Exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // logging adds nothing to what the caller receives.
                throw;
            }
        }
    }
    #endregion

    #region __CallLoggerForConcurrentRepositoryPipelineController

    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForConcurrentRepositoryPipelineController : IConcurrentRepositoryPipelineController, IConcurrentEventSubscriber<ConcurrentRepositoryPipelineController, InvalidatePipelineEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<ConcurrentRepositoryPipelineController, InvalidatePipelineEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentRepositoryPipelineController __item2;
        private readonly ILogger _logger;

        /// <summary>
        /// Same checks as the other proxy, plus a third cast, so the wrapped object must implement
        /// all three interfaces or construction fails.
        /// </summary>
        internal CallLoggerForConcurrentRepositoryPipelineController(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<ConcurrentRepositoryPipelineController, InvalidatePipelineEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentRepositoryPipelineController)__value;
        }

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.DescriptionRouters.PipelineImplementation.InvalidatePipelineEventArgs> @pack)
        {
            string _MethodName = "Eldeza.DescriptionRouters.PipelineImplementation.ConcurrentRepositoryPipelineController.OnRaise";
            
            StringBuilder _Arguments = new StringBuilder();
            _Arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.DescriptionRouters.PipelineImplementation.InvalidatePipelineEventArgs> pack = {@pack} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", _MethodName, _Arguments.ToString());

            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Forwarding and timing work as in the other proxy: the elapsed time ends when the
                // Task is returned, not when it completes.
                var @returnValue = __item1.OnRaise(@pack);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, @returnValue, _stopwatch.ElapsedMilliseconds);
                return @returnValue;
            }

            catch (System.Exception _Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", _MethodName, _Exception);
                throw;
            }
        }

        /// <summary>
        /// Unlike OnRaise this call is synchronous, so the measured time covers the whole of the
        /// wrapped work.
        /// </summary>
        public void PutNewRepositoryEvents(System.Collections.Generic.IReadOnlyList<Eldeza.Pipeline.BimBlocks.RepositoryEvent> @repositoryEvents)
        {
            string _MethodName = "Eldeza.DescriptionRouters.PipelineImplementation.ConcurrentRepositoryPipelineController.PutNewRepositoryEvents";
            
            StringBuilder _Arguments = new StringBuilder();
            _Arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Pipeline.BimBlocks.RepositoryEvent> repositoryEvents = {@repositoryEvents} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", _MethodName, _Arguments.ToString());

            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item2.PutNewRepositoryEvents(@repositoryEvents);
                _stopwatch.Stop();

                // The method returns nothing, so the success line carries only the method name and
                // elapsed time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, _stopwatch.ElapsedMilliseconds);
            }

            catch (System.Exception _Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", _MethodName, _Exception);
                // The exception is rethrown unchanged after the Warning, so the caller handles it
                // exactly as if no proxy were present.
                throw;
            }
        }
    }
    #endregion
}
