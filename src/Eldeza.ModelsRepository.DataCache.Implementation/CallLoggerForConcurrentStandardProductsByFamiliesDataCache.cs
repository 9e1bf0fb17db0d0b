/*
 * Wraps one cache object and exposes it through six cache interfaces, forwarding every call to
 * that object unchanged while logging around it. Each member follows the same path: it builds a
 * text of its arguments, logs the call at Debug, starts a stopwatch, calls the matching interface
 * view of the wrapped object, and then logs the result and elapsed milliseconds at Debug. If the
 * wrapped call throws, the exception is logged at Warning and rethrown, so callers see the same
 * exceptions as without the wrapper. The DataCacheEntryRequested event is relayed: the constructor
 * subscribes to the wrapped object's event and re-raises it to handlers attached to this wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Collections.Concurrent;
using Prisarix.Common.Extensions;
using Eldeza.Container;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStandardProductsByFamiliesDataCache :
	global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>,
	global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>,
	global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>,
	global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
	global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
	global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
	/// <summary>
	/// Each of the six fields below holds the same wrapped instance, cast once to one interface so
	/// that each forwarding member can call through the interface it implements.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache _item0;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> _item1;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase _item2;
	private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> _item3;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> _item4;
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache _item5;
	/// <summary>
	/// Receives every call, return and exception log entry; it is set in the constructor and cannot
	/// be null after construction.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Holds the handlers attached through this wrapper's DataCacheEntryRequested; the wrapped
	/// object's event is kept separate and only reaches these handlers through the relay method
	/// below.
	/// </summary>
	private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

	/// <summary>
	/// Implemented explicitly, so it is reachable only through the internal interface; adding and
	/// removing are logged like the other members, but they change only this wrapper's own handler
	/// list.
	/// </summary>
	event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>.DataCacheEntryRequested
	{
		add
		{
			// The logged name is this fixed string, not the wrapper's own type name, so log lines
			// read as if the wrapped cache were called.
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.add_DataCacheEntryRequested";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				// Delegate combination with a null value leaves the list unchanged, so attaching
				// null is logged but has no effect.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
		remove
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.remove_DataCacheEntryRequested";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				// Removing a handler that was never attached leaves the list unchanged and does
				// not throw.
				Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
	}

	/// <summary>
	/// Relay target for the wrapped object's event; the null-conditional invoke reads the handler
	/// list once, so with no handlers attached the event is dropped and nothing is thrown.
	/// </summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) =>
		Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);

	/// <summary>
	/// The value must implement all six interfaces: each cast below throws InvalidCastException
	/// otherwise, and no wrapper is created.
	/// </summary>
	internal CallLoggerForConcurrentStandardProductsByFamiliesDataCache(object __value,
		ILogger logger)
	{
		// Checked before the casts because casting a null reference to an interface succeeds and
		// would leave every field null, with the failure appearing only at the first forwarded
		// call.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this._item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
		this._item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>)__value;
		this._item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
		this._item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>)__value;
		this._item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>)__value;
		this._item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

		// Subscribing makes the wrapped object hold a reference to this wrapper through the
		// handler delegate, so the wrapper stays reachable as long as the wrapped object's event
		// list holds that delegate.
		_item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
	}

	/// <summary>
	/// Explicit implementation for callers holding the non-generic interface; it returns the
	/// non-generic entry type and logs the same method name as the generic overload below, so the
	/// two cannot be told apart in the log.
	/// </summary>
	global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.GetCacheEntryOrNull";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// The stopwatch starts after the argument text is built and logged, so the reported time
		// covers only the wrapped call; ElapsedMilliseconds is a whole number, so a call of 0.7 ms
		// logs as 0.
		var sw = Stopwatch.StartNew();
		try
		{
			// The result is passed to the logger as is, including null when the wrapped cache has
			// no entry for the id.
			var __res = this._item0.GetCacheEntryOrNull(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
			return __res;
		}
		catch (Exception ex)
		{
			// The exception is logged as a destructured object and then rethrown with throw, which
			// keeps the original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Generic counterpart of the explicit method above, forwarded through the generic interface
	/// view so the typed entry is returned without conversion.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.GetCacheEntryOrNull";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var __res = this._item1.GetCacheEntryOrNull(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
			return __res;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Forwarded through the base interface view; the boolean result is logged before it is
	/// returned.
	/// </summary>
	public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.ContainsDataEntry";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var __res = this._item2.ContainsDataEntry(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
			return __res;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Returns nothing, so only the elapsed time is logged on success.
	/// </summary>
	public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.EnsureCacheEntryCreated";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			this._item3.EnsureCacheEntryCreated(id);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Both arguments are written into the log text using their string form, so a null data value
	/// appears as an empty value in the argument text.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id,
		global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData dataCache)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.PushData";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			// The entry returned by the wrapped cache is logged and handed back unchanged; the
			// wrapper does not keep it.
			var __res = this._item3.PushData(id,
				dataCache);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
			return __res;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Forwarded through the internal interface view, which also serves the other write and clear
	/// members in this type.
	/// </summary>
	public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> entry,
		global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData dataCache)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.UpdateData";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> entry = {entry} ");
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData dataCache = {dataCache} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			this._item3.UpdateData(entry,
			dataCache);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Overload taking an entry; the overload below takes an id, and both log the same method name,
	/// so only the logged argument text shows which one ran.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> entry)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.ClearData";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> entry = {entry} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			this._item3.ClearData(entry);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Id-based overload, forwarded to the matching overload of the wrapped cache.
	/// </summary>
	public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.ClearData";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			this._item3.ClearData(id);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Generic over the caller's context type; the context is passed through to the handler without
	/// being inspected.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId,
		Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>> handler,
		TCallContext callContext)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.ForeachDataBasedOn";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		// A delegate's default string form is its type name, so the log shows the handler's type
		// rather than its target method.
		arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData>> handler = {handler} ");
		// The context's runtime-independent type argument is written by typeof, for example
		// System.String for a string context, followed by the context value's string form.
		arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			// The handler runs inside the wrapped call, so its own time is included in the logged
			// elapsed time and any exception it throws is logged here as a Warning before being
			// rethrown.
			this._item3.ForeachDataBasedOn<TCallContext>(instanceId,
				handler,
				callContext);
			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Forwarded through the creation interface view; the wrapper logs the returned entry but does
	/// not know whether it was found or newly added.
	/// </summary>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IStandardProductsByFamiliesTypeData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.GetOrAddDataCacheEntry";
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var sw = Stopwatch.StartNew();
		try
		{
			var __res = this._item4.GetOrAddDataCacheEntry(instanceId);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
			return __res;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Property reads are logged like method calls, under the getter's name.
	/// </summary>
	public System.Type DataId
	{
		get
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentStandardProductsByFamiliesDataCache.get_DataId";
			var arguments = new System.Text.StringBuilder();
			// The argument builder is empty for a getter, so the call line shows an empty argument
			// text.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				// Read through the base interface view on every access; the value is not cached by
				// the wrapper, so each read is logged.
				var __res = this._item2.DataId;
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __res, sw.ElapsedMilliseconds);
				return __res;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
	}
}
