/*
 * Wraps one cache object in a proxy that logs every call made through its interfaces and then
 * forwards the call. The constructor casts the single wrapped object to six interfaces, and each
 * member calls through the one that declares it. Each forwarding member follows the same steps:
 * log a debug line with the method name and arguments, start a stopwatch, call the wrapped object,
 * then log the return value (if any) and the elapsed milliseconds. On an exception the member logs
 * a warning and rethrows. The DataCacheEntryRequested event is kept on the proxy itself, and the
 * constructor relays the wrapped object's own event into it.
 */
using global::Eldeza.ModelsRepository.DataCache.Documentation;
using global::Eldeza.ModelsRepository.DataCache;
using global::Eldeza.ModelsRepository.DataProvider;
using global::Eldeza.Interceptors;
using System;
using System.Text;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using System.Diagnostics;


namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
/// <summary>
/// The debugger steps over this proxy's code, so stepping into a cache call from a caller lands in
/// the wrapped implementation.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough()]
[InterceptorProxyClass()]
internal sealed class CallLoggerForConcurrentWorkingDrawingsRegisterDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>,
global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>
{
	

	/// <summary>
	/// All six fields hold the same object, typed by different interfaces. Each forwarding member
	/// uses the field whose interface declares the member it calls, for example __item0 for the
	/// explicit non-generic GetCacheEntryOrNull and __item2 for ContainsDataEntry and DataId.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> __item1;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
	private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> __item3;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> __item4;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		
/// <summary>
/// Backing delegate for handlers subscribed through the proxy. It is a separate list from the
/// wrapped object's event; the two are linked only by the relay subscribed in the constructor.
/// </summary>
private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	/// <summary>
	/// Explicit interface event. Adding or removing a handler here changes only the proxy's own
	/// list, never the wrapped object's, and the change is logged like any other call.
	/// </summary>
	event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>.DataCacheEntryRequested
	{
		add
		{
			
string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.add_DataCacheEntryRequested";
var __arguments = new StringBuilder();

// A delegate is interpolated through its ToString, which gives its type name rather than its
// target. A null value appears as empty text after the equals sign.
__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");


_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

// The elapsed time measured here covers only the delegate combine or remove, so it is normally
// close to zero.
var __stopWatch = Stopwatch.StartNew();

try
{
	// Adding a null handler leaves the list unchanged. Adding the same handler twice makes it run
	// twice per raise.
	Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;


	__stopWatch.Stop();
	_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

}
catch(Exception __ex)
{
	// The exception is passed as a structured argument, so a logger that supports the @ prefix can
	// record its properties as well as its message.
	_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
	// A bare throw rethrows the same exception with its original stack trace, so callers see
	// exactly what they would see without the proxy.
	throw;
}
		}

		remove
		{
			
string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.remove_DataCacheEntryRequested";
var __arguments = new StringBuilder();

__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");


_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

var __stopWatch = Stopwatch.StartNew();

try
{
	// Removing a handler that was never added, or null, is a no-op. If a handler was added twice,
	// one remove takes out only the last copy.
	Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;


	__stopWatch.Stop();
	_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

}
catch(Exception __ex)
{
	_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
	throw;
}
		}
	}

	
/// <summary>
/// Relay for the wrapped object's event. It runs synchronously on whatever thread the wrapped
/// object raises from. With no proxy subscribers, the null-conditional call does nothing. The relay
/// itself is not logged.
/// </summary>
private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
{
	Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
}
	

	/// <summary>
	/// Receives every call and result log entry from the members below. It is assigned once in the
	/// constructor.
	/// </summary>
	private readonly Prisarix.Common.Logging.ILogger _logger;

	/// <summary>
	/// The wrapped object must implement all six interfaces. The casts run in order, so the first
	/// interface it lacks throws InvalidCastException, after the logger has already been stored.
	/// </summary>
	internal CallLoggerForConcurrentWorkingDrawingsRegisterDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
	{
		// Both checks run before any cast, so a null object is reported as an argument problem
		// rather than surfacing later from a failed cast or call.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;

		__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
		__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>)__value;
		__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
		__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>)__value;
		__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>)__value;
		__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
		
		// Must come after the casts because it uses __item3. From here on, the wrapped object's
		// event list holds a reference to this proxy, which keeps the proxy reachable for as long
		// as the wrapped object is.
		__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
	}

	
	/// <summary>
	/// Explicit implementation of the non-generic interface, returning the non-generic entry type
	/// through __item0. It logs the same method name as the public generic overload below, so only
	/// the declared return type in code tells the two apart.
	/// </summary>
	global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.GetCacheEntryOrNull";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// Whatever the wrapped call returns, including null, is returned unchanged and also
		// written to the log through its ToString.
		var __Result = __item0.GetCacheEntryOrNull(instanceId);

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);
		

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}


	

	/// <summary>
	/// Public generic version, routed through __item1 and returning the typed entry.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.GetCacheEntryOrNull";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// No result check happens here. A null result is passed through exactly as the wrapped
		// cache produced it.
		var __Result = __item1.GetCacheEntryOrNull(instanceId);

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);
		

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Forwards to __item2. The boolean result is logged before it is returned.
	/// </summary>
	public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.ContainsDataEntry";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// The boolean is logged and returned unchanged.
		var __Result = __item2.ContainsDataEntry(instanceId);

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);
		

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Forwards to __item3. Because there is no return value, the success log records only the
	/// elapsed time.
	/// </summary>
	public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.EnsureCacheEntryCreated";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		 __item3.EnsureCacheEntryCreated(id);

		 __stopWatch.Stop();
		 _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Both the id and the data object are written into the argument text before the call. A large
	/// data object with a verbose ToString makes every debug line of this call correspondingly
	/// long.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData dataCache)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.PushData";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		
	__arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData dataCache = {dataCache} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// The entry returned by the wrapped cache is logged and passed back unchanged.
		var __Result = __item3.PushData(id, dataCache);

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);
		

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Forwards the entry and new data to __item3. Both are rendered into the log text through
	/// their ToString.
	/// </summary>
	public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData dataCache)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.UpdateData";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> entry = {entry} ");
		
	__arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData dataCache = {dataCache} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		 __item3.UpdateData(entry, dataCache);

		 __stopWatch.Stop();
		 _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Both ClearData overloads log the same method name. The argument text, which shows either
	/// entry = ... or id = ..., tells the two overloads apart in the log.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> entry)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.ClearData";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> entry = {entry} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		 __item3.ClearData(entry);

		 __stopWatch.Stop();
		 _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Clears by id through __item3, logged the same way as the entry overload.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.ClearData";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		 __item3.ClearData(id);

		 __stopWatch.Stop();
		 _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// The handler is invoked by the wrapped cache, not by the proxy. The logged elapsed time
	/// therefore includes all handler calls, and an exception that escapes the wrapped call is
	/// logged here as a warning before being rethrown.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>> handler, TCallContext callContext)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.ForeachDataBasedOn";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		
	__arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData>> handler = {handler} ");
		
	// typeof gives the closed type argument. For example, TCallContext = int with callContext 5
	// logs "System.Int32 callContext = 5".
	__arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		 // The type argument is passed through explicitly, so the wrapped call is made with the
		 // same closed generic type as this one.
		 __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);

		 __stopWatch.Stop();
		 _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}

	/// <summary>
	/// Goes through __item4, the only member that uses the creation interface.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.GetOrAddDataCacheEntry";
	var __arguments = new StringBuilder();
		
	__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		

	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// The entry is logged and returned unchanged; the proxy does not itself check or create
		// anything.
		var __Result = __item4.GetOrAddDataCacheEntry(instanceId);

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);
		

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
	}





	/// <summary>
	/// Even this property read is logged, so every access writes two debug lines.
	/// </summary>
	public global::System.Type DataId
	{
		get
		{
			
	string __methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterDataCache.get_DataId";
	var __arguments = new StringBuilder();
		

	// No arguments are appended for a getter, so the Arguments placeholder is filled with an empty
	// string.
	_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
	var __stopWatch = Stopwatch.StartNew();
		
	try
	{
		// The Type returned by the wrapped object is logged through its ToString and returned
		// unchanged.
		var __Result = __item2.DataId;

		__stopWatch.Stop();

		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __Result, __stopWatch.ElapsedMilliseconds);

		return __Result;

	}
	catch (Exception __ex)
	{
		_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
		throw;
	}
		}
	}
}
}
