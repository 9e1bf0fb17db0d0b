/*
 * Wraps one cache object for project old-buildings-and-levels data and logs every call made
 * through its six cache interfaces. The constructor receives the object as a plain object, casts
 * it once to each interface and keeps each result in its own field. Every member then does the
 * same steps: it builds an argument string and logs it at Debug, times the forwarded call with a
 * stopwatch, and logs the result and elapsed milliseconds at Debug. If the call throws, the member
 * logs the exception at Warning and rethrows it. The DataCacheEntryRequested event is relayed: the
 * constructor subscribes to the wrapped object's event, and handlers added here are invoked
 * whenever the wrapped object raises it.
 */
#pragma warning disable

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// The debugger steps through these members instead of stopping in them, so stepping into a cache
/// call passes over the logging steps.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentProjectOldBuildingsAndLevelsDataCache : IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>,IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>,IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>,global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
	/// <summary>
	/// Fields __item0 to __item5 all hold the same wrapped object, each typed as a different
	/// interface. Each member forwards through the field whose interface declares the called
	/// member. The default! initializers are always overwritten by the constructor.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0 = default!;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> __item1 = default!;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2 = default!;
	private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> __item3 = default!;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> __item4 = default!;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5 = default!;
	private readonly global::Prisarix.Common.Logging.ILogger _logger;
	/// <summary>
	/// Holds the handlers added to this wrapper. It is separate from the wrapped object's event,
	/// and this wrapper is the only subscriber this class puts on that event.
	/// </summary>
	private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	/// <summary>
	/// Explicit interface event. Add and remove change only the local handler list, so subscribers
	/// never attach to the wrapped object directly and are reached only through the relay method.
	/// </summary>
	event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>.DataCacheEntryRequested
	{
		add
		{
			// Logs the wrapped cache's type name rather than this class's name, so log entries
			// read as calls on that cache.
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.add_DataCacheEntryRequested";
			var __stringBuilder = new global::System.Text.StringBuilder();
			// Interpolating a delegate uses its ToString, which by default gives the delegate's
			// type name rather than its target. A null value appears as empty text.
			__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Adding a null handler leaves the list unchanged.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception ex)
			{
				// The stopwatch is not stopped on this path, so a failed call logs no elapsed
				// time. The bare throw keeps the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		remove
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.remove_DataCacheEntryRequested";
			var __stringBuilder = new global::System.Text.StringBuilder();
			__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never added leaves the list unchanged.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
	}
	/// <summary>
	/// Runs when the wrapped object raises DataCacheEntryRequested and passes eventArgs on
	/// unchanged. When no handler has been added here, the event stops at this point. Exceptions
	/// thrown by subscribers go back to the wrapped object without being logged.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
	{
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}
	/// <summary>
	/// Checks both arguments, assigns the logger and the six casts, and subscribes last. The relay
	/// therefore starts only after every field is set. If any step throws, no subscription is made.
	/// </summary>
	internal CallLoggerForConcurrentProjectOldBuildingsAndLevelsDataCache(
		object __value,
		global::Prisarix.Common.Logging.ILogger logger)
	{
		// Both null checks run before any field is assigned, so a null argument fails before the
		// object is cast or subscribed to.
		global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		// These are direct casts. An object that lacks one of the interfaces fails here with an
		// InvalidCastException.
		__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
		__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>)__value;
		__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
		__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>)__value;
		__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>)__value;
		__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
		// Puts the relay on the wrapped object's event. From here on, the wrapped object holds a
		// reference to this wrapper through its handler list.
		__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
	}
	/// <summary>
	/// Explicit implementation for the non-generic interface, forwarded through __item0 and
	/// returning the non-generic entry type. It logs the same method name as the public generic
	/// overload, so only the return type distinguishes them in the logs.
	/// </summary>
	global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.GetCacheEntryOrNull";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		// Started after the "is called" entry, so the measured time covers the forwarded call
		// only. ElapsedMilliseconds drops fractions: a 0.7 ms call logs 0.
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __returnValue = __item0.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			// The returned entry is logged as a structured value and returned as is. A null result
			// is neither checked nor replaced.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
			return __returnValue;
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Public generic overload, forwarded through __item1. Calls made through this class's own type
	/// bind here rather than to the explicit non-generic version.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.GetCacheEntryOrNull";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __returnValue = __item1.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
			return __returnValue;
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through __item2, typed as the base interface. The logged bool is exactly what the
	/// wrapped object returned.
	/// </summary>
	public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.ContainsDataEntry";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __returnValue = __item2.ContainsDataEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
			return __returnValue;
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through __item3. Because the method returns nothing, the success entry carries
	/// only the elapsed time.
	/// </summary>
	public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.EnsureCacheEntryCreated";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Both arguments are appended in order, each followed by a space. An id X and data Y therefore
	/// log as "...InstanceId id = X ...ProjectOldBuildingsAndLevelsData dataCache = Y ". The entry
	/// that the wrapped cache returns is logged and passed back.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.PushData";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __returnValue = __item3.PushData(id, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
			return __returnValue;
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through __item3. The entry and the new data are formatted with their ToString
	/// before the call, so the logged text shows the values as they were passed in.
	/// </summary>
	public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> entry, global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.UpdateData";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> entry = {entry} ");
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.UpdateData(entry, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// This overload and the one taking an id log the same method name. The argument text ("entry
	/// =" or "id =") shows which one ran.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> entry)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.ClearData";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> entry = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Clears by instance id through __item3. The text logged for a successful call matches the
	/// entry overload except for its arguments.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.ClearData";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ClearData(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// The wrapped object invokes the handler itself. Each handler run is not logged separately,
	/// and the elapsed time logged on return includes all handler runs. A handler exception reaches
	/// the catch block and is logged as a failure of this method.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>> handler, TCallContext callContext)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.ForeachDataBasedOn";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		__stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>> handler = {handler} ");
		// typeof(TCallContext) gives the type argument as used at the call. For example,
		// TCallContext int with callContext 5 logs "System.Int32 callContext = 5 ".
		__stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn(instanceId, handler, callContext);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through __item4, the creation interface. The logged value is whatever entry the
	/// wrapped cache returns, whether it already existed or was just added.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.GetOrAddDataCacheEntry";
		var __stringBuilder = new global::System.Text.StringBuilder();
		__stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
			return __returnValue;
		}
		catch (global::System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
			throw;
		}
	}
	/// <summary>
	/// Each read of this property writes two Debug entries, so reading it often adds log volume on
	/// every access.
	/// </summary>
	public global::System.Type DataId
	{
		get
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOldBuildingsAndLevelsDataCache.get_DataId";
			var __stringBuilder = new global::System.Text.StringBuilder();
			// No arguments exist, so the logged argument text is the empty builder's string.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __returnValue = __item2.DataId;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch (global::System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
	}
}
