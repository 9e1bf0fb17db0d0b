/*
 * Wraps one cache object and passes every cache operation listed here on to it, writing debug log
 * entries around each call. The constructor casts the wrapped object to six cache interfaces and
 * keeps each view in its own field, so each method calls the inner object through the interface
 * that declares it. Each forwarded member logs its name and argument values, then times the inner
 * call with a stopwatch. On success it logs the result and the elapsed milliseconds; on an
 * exception it logs a warning and rethrows. The inner cache's entry-requested event is raised
 * again through a private event of this wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using System;
using System.Text;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

using DataProvider;

using EventHandler = InitializeDataCacheEventHandler;

/// <summary>
/// The debugger steps through these members rather than stopping in them, so stepping in from a
/// caller goes straight on into the wrapped cache's code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectVentilationErrorsDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>, IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>, IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
	/// <summary>
	/// __value must implement all six interfaces, or one of the casts below throws
	/// InvalidCastException and no instance is created.
	/// </summary>
	internal CallLoggerForConcurrentProjectVentilationErrorsDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		// Both null checks run before any field is set, so a null argument fails before the casts
		// or the event subscription run.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		// These are hard casts, not as-conversions, so a missing interface fails here at
		// construction rather than leaving a null field that would fail later in a forwarded call.
		__item0 = (IConcurrentDataCache)__value;
		__item1 = (IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>)__value;
		__item2 = (IConcurrentDataCacheBase)__value;
		__item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>)__value;
		__item4 = (IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>)__value;
		__item5 = (IConcurrentSimpleDataCache)__value;
        // When the inner cache raises its event, the forwarder below raises it again for the
        // handlers added through this wrapper. This class has no matching unsubscribe, so the
        // inner cache keeps a reference to the wrapper for as long as it holds this handler.
        __item3.DataCacheEntryRequested += new EventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

	/// <summary>
	/// Holds the handlers that callers add through the explicit interface event below. The inner
	/// cache never sees those handlers; it only sees the single forwarder added in the constructor.
	/// </summary>
	private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	/// <summary>
	/// Implemented explicitly, so callers reach this event only through an
	/// IConcurrentDataCacheInternal reference. Adding and removing change this wrapper's private
	/// event, and both are logged in the same way as the forwarded methods.
	/// </summary>
	event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>.DataCacheEntryRequested
	{
		add
		{
			// The logged name uses ConcurrentProjectVentilationErrorsDataCache, not this class's
			// name, so log entries from the wrapper read as calls on that cache.
			string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.add_DataCacheEntryRequested";
			// The argument text is built before the logger is called, so each argument's ToString
			// runs on every call, even when debug output is not written.
			StringBuilder __arguments = new StringBuilder();
			// Interpolating a delegate prints its type name, and a null value prints as empty
			// text. The log therefore shows the handler's delegate type, not the method it
			// targets.
			__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			// ElapsedMilliseconds is a whole number with the fraction dropped, so a call taking
			// 0.7 ms is logged as 0 ms and one taking 12.9 ms as 12 ms.
			System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// This is delegate combination on a field-like event. Adding the same handler
				// twice makes it run twice per raise, and each remove takes out one occurrence.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				// Only the failure path logs at warning level. The elapsed time is not written on
				// this path.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				// A bare throw rethrows the original exception with its stack trace, so callers
				// see the same failure as if they had called the inner cache directly.
				throw;
			}
		}

		remove
		{
			string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.remove_DataCacheEntryRequested";
			StringBuilder __arguments = new StringBuilder();
			__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never added leaves the event unchanged and throws
				// nothing.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
	}


	/// <summary>
	/// This is the forwarder subscribed in the constructor. It runs synchronously inside the inner
	/// cache's raise, on that thread, and passes the same event arguments object on unchanged.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
	{
		// The null-conditional call makes a raise with no handlers attached do nothing. Raising is
		// not logged, unlike adding and removing.
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}


	/// <summary>
	/// Explicit implementation of the non-generic interface, routed to __item0, returning the
	/// untyped entry. It logs the same method name as the public generic overload below, so the
	/// logs cannot tell the two apart by name.
	/// </summary>
	Eldeza.ModelsRepository.DataCache.IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.GetCacheEntryOrNull";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			// The result is logged before it is returned, including when it is null.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// Public generic overload routed to __item1, returning a typed entry or null. Callers holding
	/// this class directly get this overload, while calls made through IConcurrentDataCache reach
	/// the explicit one above.
	/// </summary>
	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.GetCacheEntryOrNull";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item1.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// Routed to __item2, the IConcurrentDataCacheBase view. The boolean result is logged before it
	/// is returned.
	/// </summary>
	public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.ContainsDataEntry";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item2.ContainsDataEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// This member and all the others below, apart from GetOrAddDataCacheEntry and DataId, go
	/// through __item3, the internal interface.
	/// </summary>
	public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.EnsureCacheEntryCreated";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData dataCache)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.PushData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		// A large data object is still turned into text here in full on every call, because the
		// argument string is built before the logger is called.
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Returns whatever entry the inner cache produces for id. The wrapper neither checks
			// nor keeps that entry.
			var __result = __item3.PushData(id, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// Both arguments reach the inner cache unchanged, so an entry obtained earlier from this
	/// wrapper arrives as the same object the inner cache returned.
	/// </summary>
	public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> entry, Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData dataCache)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.UpdateData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> entry = {entry} ");
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.UpdateData(entry, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// There are two ClearData overloads, one by entry and one by id, and both log the same method
	/// name. The argument text, "entry = ..." or "id = ...", shows which one was called.
	/// </summary>
	public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> entry)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.ClearData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> entry = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.ClearData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// The handler and callContext go to the inner cache unchanged. If the inner cache calls the
	/// handler during this call, the handler's time counts in the logged elapsed milliseconds, and
	/// any exception it throws is logged here as thrown by this method.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>> handler, TCallContext callContext)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.ForeachDataBasedOn";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		__arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData>> handler = {handler} ");
		// typeof(TCallContext) gives the closed type argument, for example System.Int32 when the
		// context is an int, so the log line names the real context type.
		__arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	/// <summary>
	/// Routed to __item4, the creation interface. The debug entry records the returned entry.
	/// </summary>
	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.GetOrAddDataCacheEntry";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item4.GetOrAddDataCacheEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}


	public System.Type DataId
	{
		get
		{
			string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectVentilationErrorsDataCache.get_DataId";
			StringBuilder __arguments = new StringBuilder();
			// The argument text for this getter is always empty, because a property getter takes
			// no parameters and nothing is appended.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Read from __item2 on every access. The wrapper keeps no copy, so each read
				// reflects the inner cache at that moment.
				var __result = __item2.DataId;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
	}


	/// <summary>
	/// All six fields refer to the single object passed to the constructor, each typed as a
	/// different interface it implements. They are readonly and set only in the constructor.
	/// </summary>
	private readonly IConcurrentDataCache __item0;
	private readonly IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> __item1;
	private readonly IConcurrentDataCacheBase __item2;
	private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> __item3;
	private readonly IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProjectVentilationErrorsData> __item4;
	private readonly IConcurrentSimpleDataCache __item5;
	/// <summary>
	/// Supplied to the constructor. Members write debug entries to it for calls and returns, and
	/// warnings for exceptions.
	/// </summary>
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
