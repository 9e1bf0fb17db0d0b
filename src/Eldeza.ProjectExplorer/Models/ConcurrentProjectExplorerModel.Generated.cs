/*
 * Wraps one object that is both a concurrent subscriber for four event types and disposable, and
 * forwards each OnRaise overload and Dispose to it while writing log entries around the call. The
 * constructor casts the object once per interface and keeps one typed reference for each, so every
 * forwarding method calls through the field that matches its parameter. Each method follows the
 * same path: build an arguments text, log a debug entry, start a stopwatch, call the wrapped
 * member, then log the result and elapsed time, or log a warning and rethrow. Calls share nothing
 * but the read-only references and the logger.
 */
using Eldeza.Interceptors;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.EventBroker.Strategies;
using Prisarix.Common.Logging;
using System;
using Eldeza.ProductSelectionSet;
using Eldeza.ModelsRepository.DataProvider;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.Models
{
    /// <summary>
    /// Logging proxy: writes a debug entry before and after each call with the elapsed time, and a
    /// warning with the exception before rethrowing it unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProjectExplorerModel : IDisposable,
	    IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
	{
		/// <summary>
		/// The wrapped instance is cast once per interface in the constructor, so a value missing
		/// any of them fails at construction with InvalidCastException rather than on first call.
		/// </summary>
		private readonly IConcurrentEventSubscriber __item0;
		private readonly IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item1;
		private readonly IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item2;
		private readonly IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item3;
		private readonly IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item4;
		private readonly IDisposable __item5;
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// The wrapped instance arrives as Object, so the compiler does not check that it
		/// implements the five interfaces; only the casts below do.
		/// </summary>
		internal CallLoggerForConcurrentProjectExplorerModel(Object __value, Prisarix.Common.Logging.ILogger logger)
		{
			// Casting null to an interface yields null without throwing, so without this check a
			// null value would pass every cast and fail only inside the first forwarded call.
			Prisarix.Scaffolding.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			// The logger is checked as well, because every method writes an entry before it
			// reaches the wrapped call.
			Prisarix.Scaffolding.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IConcurrentEventSubscriber)__value;
			__item1 = (IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item2 = (IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item3 = (IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item4 = (IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item5 = (IDisposable)__value;
		}
		public Task OnRaise(EventPack<ProductSelectionInTreeRequestedEventArgs> pack)
		{
			// All four OnRaise overloads log this same method name, so entries for different event
			// types are told apart only by the type name in the arguments text.
			var __logger_MethodName = "Eldeza.ProjectExplorer.Models.ConcurrentProjectExplorerModel.OnRaise";
			// The arguments text is assembled in a builder and passed as one template value, so
			// the entry holds it as a single string rather than as separate fields.
			var __logger_FormatMessageArgumentsBuilder = new System.Text.StringBuilder();
			// The pack is formatted through its ToString for the log entry.
			_ = __logger_FormatMessageArgumentsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.ProductSelectionInTreeRequestedEventArgs> pack = {pack} ");
			// The entry is written before the stopwatch starts, so formatting the pack and writing
			// this entry are not counted in the logged elapsed time.
			_logger.Debug("{MethodName} is called {Arguments}", __logger_MethodName, __logger_FormatMessageArgumentsBuilder.ToString());
			// Timing covers only the synchronous part of the call; the returned task is logged as
			// is, not awaited.
			var __logger_startTimestamp = System.Diagnostics.Stopwatch.StartNew();
			// If the wrapped call throws, the stopwatch is never stopped and the warning below
			// carries no elapsed time.
			try
			{
				// Only a synchronous throw reaches the catch below; a faulted or cancelled task
				// from the wrapped handler is logged as a normal return, and its fault surfaces
				// only to whoever awaits the task.
				var __logger_ReturnValue = __item1.OnRaise(pack);
				__logger_startTimestamp.Stop();
				// ElapsedMilliseconds is a whole number, so a call that takes, for example, 0.4 ms
				// is logged as 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_MethodName, __logger_ReturnValue, __logger_startTimestamp.ElapsedMilliseconds);
				return __logger_ReturnValue;
			}
			catch (Exception exception)
			{
				// The bare throw keeps the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __logger_MethodName, exception);
				throw;
			}
		}
		public Task OnRaise(EventPack<ViewActivatedEventArgs> pack)
		{
			var __logger_MethodName = "Eldeza.ProjectExplorer.Models.ConcurrentProjectExplorerModel.OnRaise";
			var __logger_FormatMessageArgumentsBuilder = new System.Text.StringBuilder();
			_ = __logger_FormatMessageArgumentsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.ViewActivatedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", __logger_MethodName, __logger_FormatMessageArgumentsBuilder.ToString());
			var __logger_startTimestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Each overload must call the field whose event type matches its parameter,
				// because the overloads differ only in that type.
				var __logger_ReturnValue = __item2.OnRaise(pack);
				__logger_startTimestamp.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_MethodName, __logger_ReturnValue, __logger_startTimestamp.ElapsedMilliseconds);
				return __logger_ReturnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __logger_MethodName, exception);
				throw;
			}
		}
		public Task OnRaise(EventPack<ViewSelectionInTreeRequestedEventArgs> pack)
		{
			var __logger_MethodName = "Eldeza.ProjectExplorer.Models.ConcurrentProjectExplorerModel.OnRaise";
			var __logger_FormatMessageArgumentsBuilder = new System.Text.StringBuilder();
			_ = __logger_FormatMessageArgumentsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.ViewSelectionInTreeRequestedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", __logger_MethodName, __logger_FormatMessageArgumentsBuilder.ToString());
			var __logger_startTimestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __logger_ReturnValue = __item3.OnRaise(pack);
				__logger_startTimestamp.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_MethodName, __logger_ReturnValue, __logger_startTimestamp.ElapsedMilliseconds);
				return __logger_ReturnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __logger_MethodName, exception);
				throw;
			}
		}
		public Task OnRaise(EventPack<ViewSelectionSetChangedEventArgs> pack)
		{
			var __logger_MethodName = "Eldeza.ProjectExplorer.Models.ConcurrentProjectExplorerModel.OnRaise";
			var __logger_FormatMessageArgumentsBuilder = new System.Text.StringBuilder();
			_ = __logger_FormatMessageArgumentsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.ViewSelectionSetChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", __logger_MethodName, __logger_FormatMessageArgumentsBuilder.ToString());
			var __logger_startTimestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __logger_ReturnValue = __item4.OnRaise(pack);
				__logger_startTimestamp.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_MethodName, __logger_ReturnValue, __logger_startTimestamp.ElapsedMilliseconds);
				return __logger_ReturnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __logger_MethodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Dispose is logged the same way, with no arguments, so the arguments text is empty.
		/// </summary>
		public void Dispose()
		{
			var __logger_MethodName = "Eldeza.ProjectExplorer.Models.ConcurrentProjectExplorerModel.Dispose";
			var __logger_FormatMessageArgumentsBuilder = new System.Text.StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __logger_MethodName, __logger_FormatMessageArgumentsBuilder.ToString());
			var __logger_startTimestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Disposing the proxy disposes the wrapped instance; the logger is left untouched.
				__item5.Dispose();
				__logger_startTimestamp.Stop();
				// Dispose returns nothing, so its success entry uses a template without a return
				// value.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __logger_MethodName, __logger_startTimestamp.ElapsedMilliseconds);
				return;
			}
			catch (Exception exception)
			{
				// A throwing Dispose is logged and rethrown like the other calls; the proxy holds
				// no state of its own to release.
				_logger.Warning("{MethodName} throws {@Exception}", __logger_MethodName, exception);
				throw;
			}
		}
	}
}
