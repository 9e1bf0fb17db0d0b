/*
 * Wraps a single cache object and logs every call made through its cache interfaces. The
 * constructor casts that object to six interfaces and keeps each view in its own field. Every
 * member follows the same pattern. It builds a text of its arguments and logs it at Debug, then
 * times the forwarded call with a Stopwatch. It logs the return, with the value when there is one,
 * at Debug. Any exception is logged at Warning and rethrown. The DataCacheEntryRequested event is
 * relayed: the wrapper subscribes to the inner cache once and re-raises to its own subscribers.
 */
#nullable enable

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSheetStampPartsCache :
	IConcurrentDataCacheInternal<SheetStampParts>,
	IConcurrentDataCacheWithCreation<SheetStampParts>,
	IConcurrentDataCache<SheetStampParts>,
	IConcurrentDataCacheBase,
	IConcurrentSimpleDataCache,
	IConcurrentDataCache
{
	/// <summary>
	/// Prefix of every logged method name. It lacks this class's CallLoggerFor prefix, so log lines
	/// read as calls on ConcurrentSheetStampPartsCache.
	/// </summary>
	private const string ClassName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampPartsCache";
	/// <summary>
	/// Each template's placeholders are filled in order by the arguments that follow it in the
	/// logger call.
	/// </summary>
	private const string CalledTemplate = "{MethodName} is called {Arguments}";
	private const string ReturnsTemplate = "{MethodName} returns for {ElapsedTime} ms";
	private const string ReturnsValueTemplate = "{MethodName} returns {ReturnValue} for {ElapsedTime} ms";
	private const string ThrowsTemplate = "{MethodName} throws {@Exception}";

	/// <summary>
	/// All six fields point to the same object, seen through different interfaces; each method
	/// forwards through the interface it implements.
	/// </summary>
	private readonly IConcurrentDataCache _untypedCache;
	private readonly IConcurrentDataCache<SheetStampParts> _typedCache;
	private readonly IConcurrentDataCacheBase _cacheBase;
	private readonly IConcurrentDataCacheInternal<SheetStampParts> _internalCache;
	private readonly IConcurrentDataCacheWithCreation<SheetStampParts> _cacheWithCreation;
	private readonly IConcurrentSimpleDataCache _simpleCache;
	private readonly ILogger _logger;

	/// <summary>
	/// Private backing event for the explicitly implemented DataCacheEntryRequested. Outside
	/// handlers attach here, not to the inner cache.
	/// </summary>
	private event InitializeDataCacheEventHandler? _dataCacheEntryRequested;

	/// <summary>
	/// Casts are explicit, so a value missing any of the six interfaces throws InvalidCastException
	/// here. The subscription is the last step, so a failed cast leaves no handler attached to the
	/// inner cache.
	/// </summary>
	internal CallLoggerForConcurrentSheetStampPartsCache(object value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value, nameof(value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		_untypedCache = (IConcurrentDataCache)value;
		_typedCache = (IConcurrentDataCache<SheetStampParts>)value;
		_cacheBase = (IConcurrentDataCacheBase)value;
		_internalCache = (IConcurrentDataCacheInternal<SheetStampParts>)value;
		_cacheWithCreation = (IConcurrentDataCacheWithCreation<SheetStampParts>)value;
		_simpleCache = (IConcurrentSimpleDataCache)value;
		// This single subscription lasts for the wrapper's lifetime. Events the inner cache raises
		// reach this wrapper's subscribers through OnDataCacheEntryRequested.
		_internalCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
	}

	event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<SheetStampParts>.DataCacheEntryRequested
	{
		add
		{
			const string methodName = ClassName + ".add_DataCacheEntryRequested";
			var arguments = new StringBuilder();
			// Interpolating a null handler yields empty text, so a null value logs as "value ="
			// with nothing after it.
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug(CalledTemplate, methodName, arguments.ToString());
			// The timing covers only the delegate combine, so it normally logs 0 ms, since
			// ElapsedMilliseconds is whole milliseconds.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheEntryRequested += value;
				stopwatch.Stop();
				_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning(ThrowsTemplate, methodName, exception);
				// A bare throw rethrows with the original stack trace. On this path the elapsed
				// time is never logged.
				throw;
			}
		}
		remove
		{
			const string methodName = ClassName + ".remove_DataCacheEntryRequested";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			_logger.Debug(CalledTemplate, methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheEntryRequested -= value;
				stopwatch.Stop();
				_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning(ThrowsTemplate, methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Relays the inner cache's event without logging. The null-conditional invoke does nothing
	/// while no one has subscribed through the wrapper.
	/// </summary>
	private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
	{
		_dataCacheEntryRequested?.Invoke(eventArgs);
	}

	/// <summary>
	/// Explicit untyped overload forwarded through _untypedCache. It logs the same method name as
	/// the typed overload below, so log lines for the two differ only by the returned value.
	/// </summary>
	IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
	{
		const string methodName = ClassName + ".GetCacheEntryOrNull";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IDataCacheEntry? result = _untypedCache.GetCacheEntryOrNull(instanceId);
			stopwatch.Stop();
			// The stopwatch is stopped before logging, so logging time is not counted in the
			// reported milliseconds.
			_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public IDataCacheEntry<SheetStampParts>? GetCacheEntryOrNull(InstanceId instanceId)
	{
		const string methodName = ClassName + ".GetCacheEntryOrNull";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IDataCacheEntry<SheetStampParts>? result = _typedCache.GetCacheEntryOrNull(instanceId);
			stopwatch.Stop();
			_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Forwarded through _cacheBase. The logged result is the plain true or false returned by the
	/// inner cache.
	/// </summary>
	public bool ContainsDataEntry(InstanceId instanceId)
	{
		const string methodName = ClassName + ".ContainsDataEntry";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			bool result = _cacheBase.ContainsDataEntry(instanceId);
			stopwatch.Stop();
			_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Has no return value, so it uses ReturnsTemplate and logs only the elapsed time.
	/// </summary>
	public void EnsureCacheEntryCreated(InstanceId id)
	{
		const string methodName = ClassName + ".EnsureCacheEntryCreated";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_internalCache.EnsureCacheEntryCreated(id);
			stopwatch.Stop();
			_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public IDataCacheEntry<SheetStampParts> PushData(InstanceId id, SheetStampParts dataCache)
	{
		const string methodName = ClassName + ".PushData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		// dataCache is rendered through its ToString when the argument text is built. That cost is
		// paid on every call, whatever level the logger keeps.
		arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetStampParts dataCache = {dataCache} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IDataCacheEntry<SheetStampParts> result = _internalCache.PushData(id, dataCache);
			stopwatch.Stop();
			_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public void UpdateData(IDataCacheEntry<SheetStampParts> entry, SheetStampParts dataCache)
	{
		const string methodName = ClassName + ".UpdateData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampParts> entry = {entry} ");
		arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetStampParts dataCache = {dataCache} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_internalCache.UpdateData(entry, dataCache);
			stopwatch.Stop();
			_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Both ClearData overloads log the name ".ClearData". The argument text (entry versus id) is
	/// what tells them apart in the log.
	/// </summary>
	public void ClearData(IDataCacheEntry<SheetStampParts> entry)
	{
		const string methodName = ClassName + ".ClearData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampParts> entry = {entry} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_internalCache.ClearData(entry);
			stopwatch.Stop();
			_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public void ClearData(InstanceId id)
	{
		const string methodName = ClassName + ".ClearData";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_internalCache.ClearData(id);
			stopwatch.Stop();
			_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// TCallContext is generic, so its logged type is written with typeof at runtime instead of as
	/// a fixed name. The handler is interpolated through its ToString.
	/// </summary>
	public void ForeachDataBasedOn<TCallContext>(
		InstanceId instanceId,
		Action<TCallContext, IDataCacheEntry<SheetStampParts>> handler,
		TCallContext callContext)
	{
		const string methodName = ClassName + ".ForeachDataBasedOn";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampParts>> handler = {handler} ");
		arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			// handler and callContext are passed to the inner cache unchanged. The wrapper does
			// not wrap or log the handler's individual invocations.
			_internalCache.ForeachDataBasedOn(instanceId, handler, callContext);
			stopwatch.Stop();
			_logger.Debug(ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public IDataCacheEntry<SheetStampParts> GetOrAddDataCacheEntry(InstanceId instanceId)
	{
		const string methodName = ClassName + ".GetOrAddDataCacheEntry";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		_logger.Debug(CalledTemplate, methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			// Forwarded through _cacheWithCreation, the only member using that interface view.
			IDataCacheEntry<SheetStampParts> result = _cacheWithCreation.GetOrAddDataCacheEntry(instanceId);
			stopwatch.Stop();
			_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning(ThrowsTemplate, methodName, exception);
			throw;
		}
	}

	public Type DataId
	{
		get
		{
			const string methodName = ClassName + ".get_DataId";
			var arguments = new StringBuilder();
			// A getter has no arguments, so the logged Arguments text is the empty string from an
			// untouched StringBuilder.
			_logger.Debug(CalledTemplate, methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				Type result = _cacheBase.DataId;
				stopwatch.Stop();
				_logger.Debug(ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning(ThrowsTemplate, methodName, exception);
				throw;
			}
		}
	}
}
