/*
 * Forwards OnRaise and Dispose to a wrapped object that implements the typed concurrent subscriber
 * interface and IDisposable, and logs each call through the injected ILogger. Each method logs a
 * Debug entry with a fixed name and its argument text, then times the forwarded call with a
 * Stopwatch. On success it logs the result and the elapsed milliseconds; if the call throws
 * synchronously, it logs a Warning and rethrows. No state is kept between calls.
 */
#pragma warning disable CA1053 // Static holder types should not have default constructors
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0130 // Namespace does not match folder structure

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectErrorsNotification
{
	#nullable enable

	/// <summary>
	/// DebuggerStepThrough makes the debugger step over this wrapper's code.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentOutdatedLeaderTemplatesNotifier
		: IConcurrentEventSubscriber<IDataCacheEntry<IProjectOutdatedLeaderTemplatesData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
		, IDisposable
	{
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		/// <summary>
		/// The typed subscriber view of the wrapped object, which OnRaise forwards to.
		/// </summary>
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		#nullable disable
		private readonly System.IDisposable __item2;
		#nullable enable
		private readonly ILogger _logger;

		/// <summary>
		/// Both arguments are null-checked first. The three casts then run on the same object, so
		/// an object missing any of the interfaces throws InvalidCastException here rather than on
		/// a later event.
		/// </summary>
		internal CallLoggerForConcurrentOutdatedLeaderTemplatesNotifier(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::System.IDisposable)__value;
		}

		public System.Threading.Tasks.Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
		{
			var methodName = "Eldeza.ProjectErrorsNotification.ConcurrentOutdatedLeaderTemplatesNotifier.OnRaise";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", (string)methodName, (string)arguments.ToString());
			// The timing covers only the synchronous part of the call, up to the moment the Task
			// is returned, not the Task's completion.
			var sw = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var methodResult = __item1.OnRaise(pack)
				;
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (string)methodName, (System.Threading.Tasks.Task)methodResult, (long)sw.ElapsedMilliseconds);
				return methodResult;
			}
			catch (Exception ex)
			{
				// Only exceptions thrown before the Task is returned reach this block; a Task that
				// faults later is logged as a normal return. The bare throw keeps the original
				// stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", (string)methodName, (Exception)ex);
				throw;
			}
		}

		public void Dispose()
		{
			var methodName = "Eldeza.ProjectErrorsNotification.ConcurrentOutdatedLeaderTemplatesNotifier.Dispose";
			var arguments = new StringBuilder();
			// arguments is empty here, so the Arguments slot logs an empty string.
			_logger.Debug("{MethodName} is called {Arguments}", (string)methodName, (string)arguments.ToString());
			var sw = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item2.Dispose()
				;
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", (string)methodName, (long)sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", (string)methodName, (Exception)ex);
				throw;
			}
		}
	}
}
