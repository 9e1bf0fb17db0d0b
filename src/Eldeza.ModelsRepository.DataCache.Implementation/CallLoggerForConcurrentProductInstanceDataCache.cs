/*
 * Wraps one cache object and logs every call made through the cache interfaces it exposes. Each
 * member formats its arguments and logs them at Debug, then starts a Stopwatch and forwards the
 * call to the wrapped object. On return it logs the elapsed milliseconds, plus the result for
 * members that return a value; on an exception it logs at Warning and rethrows. The constructor
 * casts the single wrapped object to six interface types, so that object must implement all of
 * them. The DataCacheEntryRequested event is relayed: the proxy subscribes to the wrapped object's
 * event and re-raises it to handlers added on the proxy.
 */
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataCache;
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using System;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProviderAccess;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
/// call on the proxy lands in the wrapped cache's code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductInstanceDataCache : IConcurrentDataCacheInternal<IProductInstanceData>, IConcurrentDataCacheWithCreation<IProductInstanceData>
{

	/// <summary>
	/// All six fields reference the same object, typed by different interfaces. Each forwarding
	/// member calls through the field whose interface declares that member, for example
	/// ContainsDataEntry through __item2 and GetOrAddDataCacheEntry through __item4.
	/// </summary>
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IProductInstanceData> __item1;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
	private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductInstanceData> __item3;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IProductInstanceData> __item4;
	private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

	/// <summary>
	/// Used by every member: the call, the return and the timing are logged at Debug, and failures
	/// at Warning.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Holds the handlers subscribed on the proxy itself. It is separate from the wrapped object's
	/// event, which has only one subscriber from the proxy, added in the constructor.
	/// </summary>
	private Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	/// <summary>
	/// Implemented explicitly with custom accessors, so subscribing and unsubscribing are logged
	/// and timed like the other members.
	/// </summary>
	event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IProductInstanceData>.DataCacheEntryRequested
	{
		add
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.add_DataCacheEntryRequested";
			StringBuilder __arguments = new StringBuilder();
			__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// Delegate combination appends the handler. Adding the same handler twice means it
				// is invoked twice per raised event.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;

				// The stopwatch is stopped and the time logged only on success. On an exception,
				// only the Warning line is written and no elapsed time appears.
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
				// A bare throw rethrows the original exception with its stack trace, so callers
				// see the same failure they would get without the proxy.
				throw;
			}
		}

		remove
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.remove_DataCacheEntryRequested";
			StringBuilder __arguments = new StringBuilder();
			__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never added leaves the delegate unchanged and does
				// not throw. If a handler was added twice, one removal drops only its last
				// occurrence.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
				throw;
			}
		}
	}
	/// <summary>
	/// Handler attached to the wrapped object's event. It passes the same event args on to the
	/// proxy's subscribers without logging. The null-conditional reads the field once, so it does
	/// nothing when no one has subscribed on the proxy.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
	{
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}

	/// <summary>
	/// The wrapped object is taken as object and only cast below. A mismatch therefore surfaces as
	/// an exception at construction rather than at compile time.
	/// </summary>
	internal CallLoggerForConcurrentProductInstanceDataCache(object __value, ILogger logger)
	{
		// Both null checks run before the logger is stored and before any cast, so a null argument
		// fails here with an argument error instead of a null reference later.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;

		// Each cast throws InvalidCastException if the object lacks that interface. The casts run
		// in order, so the first missing interface aborts construction.
		this.__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
		this.__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IProductInstanceData>)__value;
		this.__item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
		this.__item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductInstanceData>)__value;
		this.__item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IProductInstanceData>)__value;
		this.__item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

		// Registers the relay handler on the wrapped object's event. After this, an entry request
		// raised inside the wrapped cache reaches handlers subscribed on the proxy.
		__item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
	}

	/// <summary>
	/// Explicit implementation for the non-generic interface, returning the untyped entry through
	/// __item0. It logs the same method name as the generic overload below, so log lines from the
	/// two cannot be told apart by name.
	/// </summary>
	IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.GetCacheEntryOrNull";
		StringBuilder __arguments = new StringBuilder();
		// The id is written through string interpolation, so the log shows its ToString output.
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item0.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			// The result is passed as a structured log argument; when the wrapped cache returns
			// null, the log records null.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	/// <summary>
	/// Generic overload that callers reach through the class type; it forwards to __item1 and
	/// returns the typed entry.
	/// </summary>
	public IDataCacheEntry<IProductInstanceData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.GetCacheEntryOrNull";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item1.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.ContainsDataEntry";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			// Returns the wrapped cache's answer unchanged; only the boolean and the time are
			// added to the log.
			var __result = __item2.ContainsDataEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	/// <summary>
	/// Returns nothing, so the success line carries only the elapsed time.
	/// </summary>
	public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.EnsureCacheEntryCreated";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			__item3.EnsureCacheEntryCreated(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public IDataCacheEntry<IProductInstanceData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.IProductInstanceData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.PushData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		// Both arguments go into one logged string; dataCache appears through its ToString output,
		// or empty if it is null.
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item3.PushData(id, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public void UpdateData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> entry, Eldeza.ModelsRepository.DataCache.IProductInstanceData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.UpdateData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> entry = {entry} ");
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			// Forwards the entry and the new data as given; checking that the entry belongs to
			// this cache is left to the wrapped object.
			__item3.UpdateData(entry, dataCache);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public void ClearData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> entry)
	{
		// Both ClearData overloads log the same method name; only the argument text shows whether
		// an entry or an id was passed.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.ClearData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> entry = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			__item3.ClearData(entry);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.ClearData";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			// Overload by id, forwarded to __item3.ClearData with the id.
			__item3.ClearData(id);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<IProductInstanceData>> handler, TCallContext callContext)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.ForeachDataBasedOn";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		// A delegate's default ToString gives its type name, so the log identifies the handler's
		// type, not which method it targets.
		__arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>> handler = {handler} ");
		// typeof(TCallContext) writes the closed generic argument, for example System.Int32 when
		// called with an int context.
		__arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			// The wrapped cache invokes the handler, so the measured time includes every handler
			// call. If a handler throws and the wrapped cache lets the exception propagate, it is
			// logged here at Warning.
			__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public IDataCacheEntry<IProductInstanceData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.GetOrAddDataCacheEntry";
		StringBuilder __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
		Stopwatch __stopwatch = Stopwatch.StartNew();
		try
		{
			// Forwarded through __item4, the field typed by the creation interface.
			var __result = __item4.GetOrAddDataCacheEntry(instanceId);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
			throw;
		}
	}
	public System.Type DataId
	{
		get
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceDataCache.get_DataId";
			StringBuilder __arguments = new StringBuilder();
			// A getter takes no arguments, so the builder stays empty and the Debug line has an
			// empty Arguments value.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// Reads the Type from the wrapped cache through __item2 each time; the proxy does
				// not cache it.
				System.Type __result = __item2.DataId;
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
				throw;
			}
		}
	}
}
}
