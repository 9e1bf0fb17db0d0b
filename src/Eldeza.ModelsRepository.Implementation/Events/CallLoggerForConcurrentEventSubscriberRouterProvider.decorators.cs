/*
 * Wraps an event-router provider and logs each GetEventRouter call: a debug entry before the call,
 * a debug entry with the result and elapsed milliseconds after it, and a warning with the
 * exception if the call throws, after which the exception is rethrown. The wrapped provider and
 * logger are set once in the constructor, and both must be non-null. The method takes no
 * arguments, so the argument text it logs is empty.
 */
using System;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;
using Eldeza.EventBroker;
using IConcurrentEventSubscriberRouterProvider = Eldeza.ModelsRepository.Implementation.Events.IConcurrentEventSubscriberRouterProvider;

namespace Eldeza.ModelsRepository.Implementation.Events
{    
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
	[GeneratedSourceCode]
	[SkipFromTestCodeCoverageAttribute]
    internal sealed class CallLoggerForConcurrentEventSubscriberRouterProvider : IConcurrentEventSubscriberRouterProvider
    {
		private readonly IConcurrentEventSubscriberRouterProvider __item0;
		
		private readonly ILogger  _logger;
		
		internal CallLoggerForConcurrentEventSubscriberRouterProvider(IConcurrentEventSubscriberRouterProvider __value, ILogger logger)
        {
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
        }
        #region interface Eldeza.EventBroker.IConcurrentEventSubscriberRouterProvider
		public IConcurrentEventSubscriberRouter<TEventTopic,TEventArgs,TPublishStrategy,TRaiseExecutorStrategy> GetEventRouter<TEventTopic,TEventArgs,TPublishStrategy,TRaiseExecutorStrategy>()
			where TEventArgs : EventArgs
			where TPublishStrategy : class,Eldeza.EventBroker.IPublishStrategy
			where TRaiseExecutorStrategy : class,Eldeza.EventBroker.IRaiseExecutorStrategy
        {
			// The logged name is that of the wrapped implementation's method, not of this wrapper.
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentEventSubscriberRouterProvider.GetEventRouter";
			
			// Nothing is appended because there are no parameters, so the Arguments placeholder is
			// logged empty.
			var __invocationParameters = new System.Text.StringBuilder();
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			// The stopwatch starts after the entry log, so the elapsed time covers only the inner
			// call.
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The four type arguments are passed through unchanged, and the result is returned
				// as the inner provider gave it.
				var __result = __item0.GetEventRouter<TEventTopic,TEventArgs,TPublishStrategy,TRaiseExecutorStrategy>();
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName, __result, __logCallWatch.ElapsedMilliseconds);
				return __result;
			}
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace; no elapsed time is logged on
                // failure.
                throw;
            }
        }
		#endregion
    }
}
