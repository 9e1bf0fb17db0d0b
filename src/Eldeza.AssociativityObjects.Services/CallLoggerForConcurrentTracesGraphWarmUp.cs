/*
 * Wraps one event-subscriber object so that both of its OnRaise handlers are logged and timed: one
 * for data-cache changes of a TracesGraph entry, one for selection-set changes. The constructor
 * casts the single wrapped object to each subscriber interface and keeps the results. Each OnRaise
 * logs its argument at debug level, forwards the pack to the matching cast reference, then logs
 * the returned Task with the elapsed milliseconds. If the wrapped call throws synchronously, the
 * handler logs a warning and rethrows. Both handlers share one logger.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductSelectionSet;
using Prisarix.Common.Logging;

namespace Eldeza.AssociativityObjects.Services
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping in lands in the
	/// wrapped subscriber instead.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThroughAttribute]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentTracesGraphWarmUp :
		IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
		IConcurrentEventSubscriber,
		IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
	{
		private readonly IConcurrentEventSubscriber __item0;
		private readonly IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		private readonly IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// The wrapped object must implement every subscriber interface listed on this class;
		/// otherwise one of the casts below throws InvalidCastException and no wrapper is built.
		/// </summary>
		internal CallLoggerForConcurrentTracesGraphWarmUp(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// These checks run before the casts, so a null object is rejected here instead of
			// being stored as null references by the casts.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			
			this._logger = logger;		
			this.__item0 = (IConcurrentEventSubscriber) __value;
			this.__item1 = (IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>) __value;
			this.__item2 = (IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>) __value;
		}

		public Task
		OnRaise(EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
		{
			// Both OnRaise overloads log under this same method name; the argument text built
			// below tells them apart by the pack's event-args type.
			const string __methodPath = "Eldeza.AssociativityObjects.Services.ConcurrentTracesGraphWarmUp.OnRaise";

			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				__methodPath,
				arguments.ToString());

			// The stopwatch stops as soon as the wrapped OnRaise hands back its Task, so the
			// logged time covers only that synchronous call, not the Task's completion.
			var __stopWatch = Stopwatch.StartNew();

			// Only exceptions thrown while the wrapped call is producing its Task are caught; a
			// fault inside the returned Task reaches the caller without this warning.
			try
			{
				var __returnValue = this.__item1.OnRaise(
					pack);

				__stopWatch.Stop();

				_logger.Debug(
					"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
					__methodPath,
					__returnValue,
					__stopWatch.ElapsedMilliseconds);

				return __returnValue;
			}
            catch (Exception __exception)
			{				
                _logger.Warning(
					"{MethodName} throws {@Exception}",
					__methodPath,
					__exception);
					
				// A bare throw rethrows the original exception with its stack trace intact after
				// the warning has been written.
				throw;
			}
		}

		public Task
		OnRaise(EventPack<global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack)
		{
			const string __methodPath = "Eldeza.AssociativityObjects.Services.ConcurrentTracesGraphWarmUp.OnRaise";

			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack = {pack} ");

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				__methodPath,
				arguments.ToString());

			var __stopWatch = Stopwatch.StartNew();

			try
			{
				// Same logging and timing path as the data-cache overload, but here the pack goes
				// to the selection-set subscriber reference.
				var __returnValue = this.__item2.OnRaise(
					pack);

				__stopWatch.Stop();

				_logger.Debug(
					"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
					__methodPath,
					__returnValue,
					__stopWatch.ElapsedMilliseconds);

				return __returnValue;
			}
            catch (Exception __exception)
			{				
                _logger.Warning(
					"{MethodName} throws {@Exception}",
					__methodPath,
					__exception);
					
				throw;
			}
		}
	}
}
