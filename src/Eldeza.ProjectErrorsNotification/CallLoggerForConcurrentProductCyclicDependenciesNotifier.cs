/*
 * Wraps an object that implements the concurrent subscriber interface declared below and
 * IDisposable, and passes OnRaise and Dispose through to it while logging via the injected
 * ILogger. Each call is announced at Debug level with a fixed name and its argument text, then
 * timed with a Stopwatch. A Debug entry with the result and elapsed milliseconds follows, or a
 * Warning and a rethrow if the call throws synchronously. The wrapper holds only the wrapped
 * references and the logger.
 */
#pragma warning disable CA1053 // Static holder types should not have default constructors
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0130 // Namespace does not match folder structure

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectErrorsNotification
{
	#nullable enable

	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProductCyclicDependenciesNotifier
		: IConcurrentEventSubscriber<IDataCacheEntry<IProjectProductCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
		, IDisposable
	{
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		#nullable disable
		private readonly System.IDisposable __item2;
		#nullable enable
		private readonly ILogger _logger;

		/// <summary>
		/// The null checks run before any cast. All three casts target the same object, so a
		/// wrapped object lacking the subscriber interface or IDisposable fails with
		/// InvalidCastException during construction.
		/// </summary>
		internal CallLoggerForConcurrentProductCyclicDependenciesNotifier(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::System.IDisposable)__value;
		}

		/// <summary>
		/// OnRaise is implemented explicitly, so it can only be called through a reference typed as
		/// this subscriber interface, not through the class itself.
		/// </summary>
		System.Threading.Tasks.Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectProductCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
		{
			var methodName = "Eldeza.ProjectErrorsNotification.ConcurrentProductCyclicDependenciesNotifier.OnRaise";
			var arguments = new StringBuilder();
			// The pack is rendered through its ToString; a null pack becomes an empty string in
			// the interpolation instead of throwing.
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", (string)methodName, (string)arguments.ToString());
			// The Stopwatch stops as soon as the Task is handed back, so the logged time excludes
			// any work the Task does afterwards.
			var sw = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var methodResult = __item1.OnRaise(pack)
				;
				sw.Stop();
				// ReturnValue is the Task object itself; its eventual result or fault is not
				// logged here.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (string)methodName, (System.Threading.Tasks.Task)methodResult, (long)sw.ElapsedMilliseconds);
				return methodResult;
			}
			catch (Exception ex)
			{
				// The Warning captures only synchronous throws, and the rethrow with bare throw
				// preserves the stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", (string)methodName, (Exception)ex);
				throw;
			}
		}

		public void Dispose()
		{
			var methodName = "Eldeza.ProjectErrorsNotification.ConcurrentProductCyclicDependenciesNotifier.Dispose";
			var arguments = new StringBuilder();
			// No arguments are appended for Dispose, so Arguments is logged as an empty string.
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
