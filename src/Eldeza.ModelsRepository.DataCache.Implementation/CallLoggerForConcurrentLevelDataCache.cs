/*
 * Wraps one cache object and forwards every call to it, logging each call at debug level with its
 * arguments, its result where there is one, and the elapsed milliseconds; if the call throws, the
 * exception is logged as a warning and rethrown unchanged. The constructor casts the wrapped
 * object to six cache interfaces and keeps each cast in its own field, and each member delegates
 * through the field of the interface it implements. The DataCacheEntryRequested event is not
 * forwarded to the wrapped object. Instead, the proxy keeps its own subscriber list and re-raises
 * whatever the wrapped object raises, through a handler that the constructor subscribes.
 */
#pragma warning disable SA1009
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.CollectionsObjectPools;
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
/// <summary>
/// The class implements the same six interfaces it casts the wrapped object to, so it can stand in
/// wherever any of those views of the cache is expected.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLevelDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
	#region DataFields
	/// <summary>
	/// All six fields hold the same object under different interface types, and the constructor
	/// sets them. Each member uses the field matching the interface it implements: for example, the
	/// non-generic GetCacheEntryOrNull goes through __item0 and the generic one through __item1.
	/// </summary>
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelData> __item1;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
	private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelData> __item3;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelData> __item4;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
	private readonly ILogger _logger;
	/// <summary>
	/// This is the proxy's own subscriber list for DataCacheEntryRequested. Handlers added to the
	/// proxy are stored here, not on the wrapped object, and are reached only through the
	/// forwarding handler.
	/// </summary>
	private Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	#endregion
	#region Explicit interface implementation section
	/// <summary>
	/// Add and remove change only the local list, and they are logged like the other calls.
	/// Removing a handler here leaves the constructor's subscription on the wrapped object in
	/// place.
	/// </summary>
	event InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelData>.DataCacheEntryRequested
	{
		add
		{
			// Logged method names use the wrapped type's name, so proxied calls read in the log as
			// calls on the cache itself.
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.add_DataCacheEntryRequested";
			StringBuilder stringBuilder = new StringBuilder();
			// A null handler is formatted as an empty string by interpolation, so the logged
			// argument then shows nothing after the equals sign.
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			Stopwatch stopWatcher = Stopwatch.StartNew();
			try
			{
				// Delegate combination with += creates a new delegate and assigns it to the field.
				// Adding the same handler twice makes it run twice.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				stopWatcher.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
			}
			catch(Exception exceptionObject)
			{
				// The original exception object is passed as a structured property, and the bare
				// throw that follows keeps its stack trace. On this path no elapsed time is
				// logged.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
				throw;
			}
		}
		remove
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.remove_DataCacheEntryRequested";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			Stopwatch stopWatcher = Stopwatch.StartNew();
			try
			{
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				stopWatcher.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
			}
			catch(Exception exceptionObject)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
				throw;
			}
		}	
	}
	/// <summary>
	/// The constructor subscribes this method to the wrapped object's event. It passes the wrapped
	/// object's event arguments unchanged to the proxy's subscribers. When there are no
	/// subscribers, the null-conditional call does nothing.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
	{
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}
	#endregion
	#region Constructor section
	internal  CallLoggerForConcurrentLevelDataCache(object __value, ILogger logger)
	{
		// Both checks run before any cast or subscription, so a null argument fails early with an
		// argument exception rather than a null reference during casting.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		
		this._logger = logger;
		// Each cast throws InvalidCastException if the object lacks that interface, so the wrapped
		// object must implement all six. The logger is already assigned by this point.
		__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache) __value;
		__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelData>) __value;
		__item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase) __value;
		__item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelData>) __value;
		__item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelData>) __value;
		__item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache) __value;
		// The subscription comes last, after __item3 is set. From here on, the wrapped object
		// holds a reference to this proxy through the handler.
		__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}
	#endregion
	#region IConcurrentDataCache
	/// <summary>
	/// This is the explicit non-generic view, returning the untyped entry from __item0. Its logged
	/// method name is the same as the generic overload below.
	/// </summary>
	Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.GetCacheEntryOrNull";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			// The result, possibly null given the method's name, is logged as {ReturnValue} and
			// then returned unchanged.
			var _result_ = __item0.GetCacheEntryOrNull(instanceId);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result_, stopWatcher.ElapsedMilliseconds);
			return _result_;			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	#endregion
	#region IConcurrentDataCache<ILevelData>
	/// <summary>
	/// The typed overload delegates to the generic interface view in __item1.
	/// </summary>
	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.GetCacheEntryOrNull";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			var _result_ = __item1.GetCacheEntryOrNull(instanceId);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result_, stopWatcher.ElapsedMilliseconds);
			return _result_;			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	#endregion
	#region IConcurrentDataCacheBase
	/// <summary>
	/// The boolean result from the wrapped cache is logged, then returned as is.
	/// </summary>
	public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.ContainsDataEntry";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			var _result_ = __item2.ContainsDataEntry(instanceId);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result_, stopWatcher.ElapsedMilliseconds);
			return _result_;			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	#endregion
	#region IConcurrentDataCacheInternal
	/// <summary>
	/// This void call logs no return value, only the elapsed milliseconds once the wrapped call
	/// completes.
	/// </summary>
	public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.EnsureCacheEntryCreated";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated(id);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	/// <summary>
	/// Both id and dataCache go into the argument text, each through its ToString via
	/// interpolation. The entry returned by the wrapped cache is logged and handed back.
	/// </summary>
	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ILevelData dataCache) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.PushData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ILevelData dataCache = {dataCache} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			var _result_ = __item3.PushData(id, dataCache);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result_, stopWatcher.ElapsedMilliseconds);
			return _result_;			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	/// <summary>
	/// The entry and the new data are passed through unchanged to the wrapped cache's UpdateData.
	/// </summary>
	public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> entry, Eldeza.ModelsRepository.DataCache.ILevelData dataCache) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.UpdateData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> entry = {entry} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ILevelData dataCache = {dataCache} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			__item3.UpdateData(entry, dataCache);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	/// <summary>
	/// There are two ClearData overloads, one taking an entry and one taking an id. Both log the
	/// same method name, so only the logged argument text tells them apart.
	/// </summary>
	public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> entry) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.ClearData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> entry = {entry} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	/// <summary>
	/// This overload clears by id through the internal interface view.
	/// </summary>
	public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.ClearData";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(id);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	/// <summary>
	/// The handler and callContext are passed straight through. The wrapped cache runs the handler,
	/// so any exception it raises is logged here as a warning and rethrown.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData>> handler, TCallContext callContext) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.ForeachDataBasedOn";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData>> handler = {handler} ");
		// The argument text starts with typeof(TCallContext), so the log records the generic
		// argument type actually used for each call.
		stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			__item3.ForeachDataBasedOn(instanceId, handler, callContext);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatcher.ElapsedMilliseconds);			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	#endregion
	#region IConcurrentDataCacheWithCreation<ILevelData>
	/// <summary>
	/// The entry is obtained or created by the wrapped cache through the creation interface in
	/// __item4. The proxy adds nothing to how that entry is produced.
	/// </summary>
	public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) 
	{
		string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.GetOrAddDataCacheEntry";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		Stopwatch stopWatcher = Stopwatch.StartNew();
		try
		{
			var _result_ = __item4.GetOrAddDataCacheEntry(instanceId);
			stopWatcher.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result_, stopWatcher.ElapsedMilliseconds);
			return _result_;			
		}
		catch(Exception exceptionObject)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
			throw;
		}
	}
	#endregion
	
	#region DataId
	/// <summary>
	/// The getter reads through the base interface view in __item2. It is logged like a method
	/// call, with methodName following the get_ accessor naming.
	/// </summary>
	public System.Type DataId
	{
		get
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelDataCache.get_DataId";
			StringBuilder stringBuilder = new StringBuilder();
			
			// The property takes no arguments, so the builder stays empty and the Arguments
			// placeholder is logged as an empty string.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			Stopwatch stopWatcher = Stopwatch.StartNew();
			try
			{
				var value = __item2.DataId;
				stopWatcher.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, value, stopWatcher.ElapsedMilliseconds);
				return value;
			}
			catch(Exception exceptionObject)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exceptionObject);
				throw;
			}
		}
	}
	#endregion
}
}
#pragma warning restore
