/*
 * Wraps one cache object that implements several cache interfaces and forwards every call to it,
 * logging the call's arguments at Debug level, then the return value (if any) and elapsed
 * milliseconds, or logging any exception at Warning level and rethrowing it. The constructor casts
 * the single wrapped object once per interface into separate fields, and each member forwards
 * through the field typed for the interface that declares it, so all fields refer to one instance.
 * The DataCacheEntryRequested event is relayed rather than forwarded: the constructor subscribes a
 * private handler to the wrapped cache's event, and handlers added through this proxy go into a
 * private event that this handler raises. Construction must succeed before any member is used, and
 * the proxy adds no locking of its own, so concurrency behaviour is whatever the wrapped cache
 * provides.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using StringBuilder = System.Text.StringBuilder;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over the members of this class, so stepping into a
/// cache call does not stop in this forwarding layer.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForConcurrentProductsWithConnectionPointOptionDataCache : IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData>
{
	/// <summary>
	/// All six item fields hold the same object reference, cast to different interfaces; which
	/// field a member uses only selects the interface member that the call binds to.
	/// </summary>
	readonly IConcurrentDataCache __item0;
	readonly IConcurrentDataCache<IProductsWithConnectionPointOptionData> __item1;
	readonly IConcurrentDataCacheBase __item2;
	readonly IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData> __item3;
	readonly IConcurrentDataCacheWithCreation<IProductsWithConnectionPointOptionData> __item4;
	readonly IConcurrentSimpleDataCache __item5;
	/// <summary>
	/// The single logger shared by every member; it is set in the constructor and never replaced.
	/// </summary>
	readonly ILogger _logger;
	
	/// <summary>
	/// The add and remove accessors do not touch the wrapped cache's event; they change the private
	/// event declared below, whose handlers run only when the wrapped cache raises its own event
	/// and the relay handler passes it on.
	/// </summary>
	event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData>.DataCacheEntryRequested
	{
		[SuppressMessage("Minor Code Smell", "S1185")]
		add 
		{
			// The logged member name is the wrapped class's name, not this proxy's, so log entries
			// read as calls to the wrapped cache.
			string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.add_DataCacheEntryRequested";
			var _interceptorArguments_ = new StringBuilder();
			// The handler is formatted by string interpolation, so a null value shows as empty
			// text and a non-null delegate shows its type name.
			_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
			// The stopwatch starts after the "is called" entry is written, so the measured time
			// covers only the work inside the try block.
			var _stopwatch_ = Stopwatch.StartNew();
			try 
			{	
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				// The stopwatch is stopped before the return entry is logged, so the time spent
				// writing that entry is not included in the reported milliseconds.
				_stopwatch_.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
			}
			catch (Exception _exception_)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
				// The bare throw rethrows the original exception with its stack trace intact, so
				// callers see the same failure they would see without the proxy.
				throw;
			}	
		}
		[SuppressMessage("Minor Code Smell", "S1185")]
		remove 
		{
			string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.remove_DataCacheEntryRequested";
			var _interceptorArguments_ = new StringBuilder();
			_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
			var _stopwatch_ = Stopwatch.StartNew();
			try 
			{	
				// Removing a delegate that was never added leaves the event unchanged and is
				// logged as an ordinary return.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				_stopwatch_.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
			}
			catch (Exception _exception_)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
				throw;
			}	
		}
	}
	/// <summary>
	/// This event stays null until a handler is added through the accessors above; it is the relay
	/// target for the wrapped cache's event.
	/// </summary>
	event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
	void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
	{
		// The null-conditional call makes the relay do nothing when no handler has been added
		// through the proxy; the event arguments are passed on unchanged.
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}
	
	/// <summary>
	/// The wrapped object comes in as object, so whether it implements the needed interfaces is
	/// checked only at run time by the casts below.
	/// </summary>
	internal CallLoggerForConcurrentProductsWithConnectionPointOptionDataCache(object __value, ILogger logger)
	{
		// Both nulls are rejected before any cast, because casting a null reference to an
		// interface succeeds and would leave every field null.
		ThrowIf.Argument.IsNull(__value, nameof(__value));
		ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		// Each cast throws InvalidCastException if the object lacks that interface, so the wrapped
		// object must implement all six for construction to succeed.
		__item0 = (IConcurrentDataCache) __value;
		__item1 = (IConcurrentDataCache<IProductsWithConnectionPointOptionData>) __value;
		__item2 = (IConcurrentDataCacheBase) __value;
		__item3 = (IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData>) __value;
		__item4 = (IConcurrentDataCacheWithCreation<IProductsWithConnectionPointOptionData>) __value;
		__item5 = (IConcurrentSimpleDataCache) __value;
		// This subscription is the only link between the wrapped cache's event and this proxy's
		// subscribers; it also gives the wrapped cache a reference to this proxy for as long as
		// the subscription exists.
		__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}
	/// <summary>
	/// Explicit implementation of the non-generic interface member; it logs the same member name as
	/// the public generic overload below, so the two can only be told apart by the type of the
	/// returned value in the log.
	/// </summary>
	IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.GetCacheEntryOrNull";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			// The result is logged and returned exactly as the wrapped cache gives it, including a
			// null result.
			IDataCacheEntry _returnValue_ = __item0.GetCacheEntryOrNull(instanceId: instanceId);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
			return _returnValue_;
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// Public generic counterpart of the explicit member above; it forwards through the
	/// generic-interface field instead of the non-generic one.
	/// </summary>
	public IDataCacheEntry<IProductsWithConnectionPointOptionData> GetCacheEntryOrNull(InstanceId instanceId)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.GetCacheEntryOrNull";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			IDataCacheEntry<IProductsWithConnectionPointOptionData> _returnValue_ = __item1.GetCacheEntryOrNull(instanceId: instanceId);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
			return _returnValue_;
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// The lookup is forwarded through the base-interface field; the proxy caches nothing, so each
	/// call reaches the wrapped cache.
	/// </summary>
	public bool ContainsDataEntry(InstanceId instanceId)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.ContainsDataEntry";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			bool _returnValue_ = __item2.ContainsDataEntry(instanceId: instanceId);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
			return _returnValue_;
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through the internal-interface field; no return value is logged, only the elapsed
	/// time.
	/// </summary>
	public void EnsureCacheEntryCreated(InstanceId id)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.EnsureCacheEntryCreated";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			__item3.EnsureCacheEntryCreated(id: id);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// Both arguments are formatted into the log text through ToString before the call, so the
	/// whole data object is turned into a string on every call, whatever level the logger is
	/// filtering at.
	/// </summary>
	public IDataCacheEntry<IProductsWithConnectionPointOptionData> PushData(InstanceId id, IProductsWithConnectionPointOptionData dataCache)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.PushData";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			// The entry returned by the wrapped cache is returned as is; the proxy does not wrap
			// the entry.
			IDataCacheEntry<IProductsWithConnectionPointOptionData> _returnValue_ = __item3.PushData(id: id, dataCache: dataCache);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
			return _returnValue_;
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// The entry and the new data are passed through unchanged; any check that the entry belongs to
	/// this cache happens, if at all, in the wrapped cache.
	/// </summary>
	public void UpdateData(IDataCacheEntry<IProductsWithConnectionPointOptionData> entry, IProductsWithConnectionPointOptionData dataCache)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.UpdateData";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData> entry = {entry} ");
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			__item3.UpdateData(entry: entry, dataCache: dataCache);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// This overload and the one taking an InstanceId log the same member name, so only the
	/// argument text shows which overload was called.
	/// </summary>
	public void ClearData(IDataCacheEntry<IProductsWithConnectionPointOptionData> entry)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.ClearData";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData> entry = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			__item3.ClearData(entry: entry);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	public void ClearData(InstanceId id)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.ClearData";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			__item3.ClearData(id: id);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// The handler is passed straight to the wrapped cache, so its calls are not logged one by one,
	/// and the reported elapsed time includes every handler invocation.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductsWithConnectionPointOptionData>> handler, TCallContext callContext)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.ForeachDataBasedOn";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_interceptorArguments_.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithConnectionPointOptionData>> handler = {handler} ");
		// typeof(TCallContext) puts the closed type argument into the log text, because the
		// parameter's type is only known at run time for this generic method.
		_interceptorArguments_.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			__item3.ForeachDataBasedOn<TCallContext>(instanceId: instanceId, handler: handler, callContext: callContext);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _memberName_, _stopwatch_.ElapsedMilliseconds);
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// Forwarded through the creation-interface field; whether an entry already existed is not
	/// visible in the log, only the returned entry.
	/// </summary>
	public IDataCacheEntry<IProductsWithConnectionPointOptionData> GetOrAddDataCacheEntry(InstanceId instanceId)
	{
		string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.GetOrAddDataCacheEntry";
		var _interceptorArguments_ = new StringBuilder();
		_interceptorArguments_.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
		var _stopwatch_ = Stopwatch.StartNew();
		try 
		{	
			IDataCacheEntry<IProductsWithConnectionPointOptionData> _returnValue_ = __item4.GetOrAddDataCacheEntry(instanceId: instanceId);
			_stopwatch_.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
			return _returnValue_;
		}
		catch (Exception _exception_)
		{
			_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
			throw;
		}
	}
	/// <summary>
	/// The property getter is logged like a method call, with an empty argument list, because it
	/// has no parameters.
	/// </summary>
	public Type DataId
	{
		get
		{
			string _memberName_ = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConnectionPointOptionDataCache.get_DataId";
			var _interceptorArguments_ = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", _memberName_, _interceptorArguments_.ToString());
			var _stopwatch_ = Stopwatch.StartNew();
			try 
			{	
				// Read through the base-interface field on every access; the value is not stored
				// in the proxy.
				Type _returnValue_ = __item2.DataId;
				_stopwatch_.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _memberName_, _returnValue_, _stopwatch_.ElapsedMilliseconds);
				return _returnValue_;
			}
			catch (Exception _exception_)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _memberName_, _exception_);
				throw;
			}
		}
	}
}
