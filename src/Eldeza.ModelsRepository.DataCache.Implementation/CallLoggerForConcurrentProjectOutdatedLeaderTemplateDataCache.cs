/*
 * Wraps one data cache object in a proxy that logs every call made through the cache interfaces it
 * implements, then forwards the call unchanged to the wrapped object. Each forwarded member
 * follows one pattern: build a text of the argument values, log it at Debug level, time the inner
 * call with a Stopwatch, then log the return value (if any) and the elapsed milliseconds at Debug.
 * If the inner call throws, it logs a Warning and rethrows. The constructor casts the wrapped
 * object once to each of the six interfaces, and each member calls through the field typed as the
 * interface that declares it. Handlers added to the event are kept on the proxy, which subscribes
 * itself to the inner object's event and relays each raise to them.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies rather than into them, so
/// stepping lands in the wrapped cache.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectOutdatedLeaderTemplateDataCache : IConcurrentDataCacheInternal<IProjectOutdatedLeaderTemplatesData>, IConcurrentDataCacheWithCreation<IProjectOutdatedLeaderTemplatesData>, IConcurrentDataCache<IProjectOutdatedLeaderTemplatesData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
	/// <summary>
	/// Receives every call, return and exception record; assigned once in the constructor and never
	/// replaced.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Backing event for handlers that callers add through the interface event; only the relay
	/// method below raises it.
	/// </summary>
	private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

	event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IProjectOutdatedLeaderTemplatesData>.DataCacheEntryRequested
	{
		add
		{
			// The logged name uses the wrapped cache's type and the accessor name, so proxy log
			// entries read as calls on the inner cache.
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.add_DataCacheEntryRequested";
			var __argsBuilder = new StringBuilder();
			__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Handlers are attached to the proxy's own event, not to the inner cache's; the
				// inner cache sees only the single relay handler subscribed in the constructor.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				// On failure no return record is written and the stopwatch is left running. The
				// exception is logged with destructuring and rethrown with a bare throw, which
				// keeps its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
		remove
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.remove_DataCacheEntryRequested";
			var __argsBuilder = new StringBuilder();
			__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never added leaves the event unchanged, following
				// ordinary delegate removal.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Called when the inner cache raises DataCacheEntryRequested, and passes the same arguments to
	/// the proxy's subscribers. The null-conditional makes it a no-op when none are attached, and
	/// the relay itself writes no log entry.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
	{
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}

	/// <summary>
	/// Six typed views of the same object. A failed cast in the constructor throws
	/// InvalidCastException, so the wrapped object must implement all six interfaces.
	/// </summary>
	readonly IConcurrentDataCache __item0;
	readonly IConcurrentDataCache<IProjectOutdatedLeaderTemplatesData> __item1;
	readonly IConcurrentDataCacheBase __item2;
	readonly IConcurrentDataCacheInternal<IProjectOutdatedLeaderTemplatesData> __item3;
	readonly IConcurrentDataCacheWithCreation<IProjectOutdatedLeaderTemplatesData> __item4;
	readonly IConcurrentSimpleDataCache __item5;
	internal CallLoggerForConcurrentProjectOutdatedLeaderTemplateDataCache(object __value, ILogger logger)
	{
		// The null checks come before the casts because casting null to an interface succeeds and
		// would only fail later, on the first forwarded call.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;
		__item0 = (IConcurrentDataCache)__value;
		__item1 = (IConcurrentDataCache<IProjectOutdatedLeaderTemplatesData>)__value;
		__item2 = (IConcurrentDataCacheBase)__value;
		__item3 = (IConcurrentDataCacheInternal<IProjectOutdatedLeaderTemplatesData>)__value;
		__item4 = (IConcurrentDataCacheWithCreation<IProjectOutdatedLeaderTemplatesData>)__value;
		__item5 = (IConcurrentSimpleDataCache)__value;
		// Nothing in this class removes this subscription. While it stays attached, the inner
		// object holds a reference to the proxy.
		__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}

	/// <summary>
	/// Explicit implementation for the non-generic interface, routed through __item0 and returning
	/// the non-generic entry. It logs the same method name as the public generic overload, so log
	/// entries do not show which of the two was called.
	/// </summary>
	IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.GetCacheEntryOrNull";
		var __argsBuilder = new StringBuilder();
		// The interpolation calls ToString on instanceId and ends with a space, giving text like
		// "…InstanceId instanceId = <value> ". With several arguments, the appended pieces end up
		// space-separated.
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item0.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			// The result goes in as a structured log parameter; a null entry (not found) is logged
			// as null rather than throwing.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	/// <summary>
	/// Public generic overload, routed through __item1 and returning the typed entry.
	/// </summary>
	public IDataCacheEntry<IProjectOutdatedLeaderTemplatesData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.GetCacheEntryOrNull";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item1.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.ContainsDataEntry";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// Routed through __item2, the interface that also supplies DataId.
			var __result = __item2.ContainsDataEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.EnsureCacheEntryCreated";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// The method returns nothing, so the success record below carries no ReturnValue
			// field.
			__item3.EnsureCacheEntryCreated(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public IDataCacheEntry<IProjectOutdatedLeaderTemplatesData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, IProjectOutdatedLeaderTemplatesData dataCache)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.PushData";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
		// With two arguments the text becomes "…InstanceId id = X
		// …IProjectOutdatedLeaderTemplatesData dataCache = Y ", in parameter order.
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData {nameof(dataCache)} = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item3.PushData(id, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public void UpdateData(IDataCacheEntry<IProjectOutdatedLeaderTemplatesData> entry, IProjectOutdatedLeaderTemplatesData dataCache)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.UpdateData";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData> {nameof(entry)} = {entry} ");
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData {nameof(dataCache)} = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// Forwards to __item3, like the other write-side members EnsureCacheEntryCreated,
			// PushData, ClearData and ForeachDataBasedOn.
			__item3.UpdateData(entry, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	/// <summary>
	/// Both ClearData overloads log the same method name; only the type prefix in the argument text
	/// tells an entry-based clear from an id-based one.
	/// </summary>
	public void ClearData(IDataCacheEntry<IProjectOutdatedLeaderTemplatesData> entry)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.ClearData";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData> {nameof(entry)} = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	/// <summary>
	/// Id-based clear; it does not look up the entry here but passes the id straight to the inner
	/// cache.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.ClearData";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	/// <summary>
	/// The handler runs inside the inner call. The elapsed time therefore includes every handler
	/// invocation, and any handler exception that the inner cache lets through is logged here as
	/// thrown by ForeachDataBasedOn.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProjectOutdatedLeaderTemplatesData>> handler, TCallContext callContext)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.ForeachDataBasedOn";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
		// The handler is written with the delegate's default ToString, which gives its type name,
		// not the target method.
		__argsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectOutdatedLeaderTemplatesData>> {nameof(handler)} = {handler} ");
		// typeof(TCallContext) writes the concrete type argument of this call, since the
		// parameter's static type is open here.
		__argsBuilder.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn(instanceId, handler, callContext);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public IDataCacheEntry<IProjectOutdatedLeaderTemplatesData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.GetOrAddDataCacheEntry";
		var __argsBuilder = new StringBuilder();
		__argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// Routed through __item4, the only field typed as the interface that declares
			// GetOrAddDataCacheEntry.
			var __result = __item4.GetOrAddDataCacheEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
			throw;
		}
	}

	public Type DataId
	{
		get
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLeaderTemplateDataCache.get_DataId";
			var __argsBuilder = new StringBuilder();
			// The getter has no arguments, so the call record carries an empty argument string.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// Each read of DataId reaches the inner cache and writes two Debug records;
				// nothing is cached in the proxy.
				var __result = __item2.DataId;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}
