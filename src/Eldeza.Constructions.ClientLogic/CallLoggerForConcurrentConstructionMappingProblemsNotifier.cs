/*
 * Wraps one object that is both a concurrent subscriber to project construction mapping cache
 * changes and IDisposable, and forwards OnRaise and Dispose to it while logging each call. Each
 * forwarded call follows the same path. It writes a Debug entry with the method name and
 * arguments, then runs the inner call inside a stopwatch. On success it writes a Debug entry with
 * the result and elapsed milliseconds; on an exception it writes a Warning and rethrows. The
 * logged method names are fixed strings naming ConcurrentConstructionMappingProblemsNotifier, not
 * this wrapper.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Eldeza.Constructions.ClientLogic;
#pragma warning disable CA1502, CA1812, CA1813, CS1591, CS0168, CS0169, IDE0005, IDE1006

[Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
sealed class CallLoggerForConcurrentConstructionMappingProblemsNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
	internal CallLoggerForConcurrentConstructionMappingProblemsNotifier(object __value, ILogger logger)
	{
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		// The same object is cast to three interfaces. If it lacks any of them, construction fails
		// with InvalidCastException before the wrapper exists.
		__item0 = (IConcurrentEventSubscriber)__value;
		__item1 = (IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
		__item2 = (IDisposable)__value;
	}
	private readonly IConcurrentEventSubscriber __item0;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
	private readonly IDisposable __item2; private readonly ILogger _logger;

	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionMappingProblemsNotifier.OnRaise";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The stopwatch stops as soon as the Task is returned, so the logged time and the
			// catch below cover only the synchronous part. The logged return value is the Task
			// object itself, and a fault inside the Task reaches only whoever awaits it.
			var __result = __item1.OnRaise(pack);
			__watch.Stop();
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __result, __watch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}

	public void Dispose()
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionMappingProblemsNotifier.Dispose";
		var __arguments = new StringBuilder();
		// Dispose takes no arguments, so the builder is never appended to and Arguments logs as an
		// empty string.
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item2.Dispose();
			__watch.Stop();
			this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method_name, __watch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}
}
