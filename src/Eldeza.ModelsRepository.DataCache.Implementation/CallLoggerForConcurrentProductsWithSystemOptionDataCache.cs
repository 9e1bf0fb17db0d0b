/*
 * Wraps one object that implements several concurrent data cache interfaces for
 * IProductsWithSystemOptionData, and logs the calls made through this wrapper. Every method and
 * accessor follows the same sequence except the private event relay. It builds a text of argument
 * values, writes a Debug entry, starts a stopwatch and forwards to the inner object through the
 * field typed for that member's interface. It then stops the stopwatch and logs the return value
 * with elapsed milliseconds, or logs a Warning with the exception and rethrows it. The constructor
 * casts the wrapped object to each interface once and relays its DataCacheEntryRequested event to
 * handlers registered on the wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using System.Runtime.CompilerServices;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils;


#nullable enable

///<inheritdoc cref="DataCache.ConcurrentProductsWithSystemOptionDataCache"/>
[global::System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductsWithSystemOptionDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>
{
	/// <summary>
	///Creates a new instance of the <see cref="CallLoggerForConcurrentProductsWithSystemOptionDataCache"/> class which
	///wraps other instance
	/// </summary>
	/// <param name="__value"></param>
	/// <param name="logger">
	///Instance of the <see cref="global::Prisarix.Common.Logging.ILogger"/> interface used for logging purposes.
	/// </param>
	internal CallLoggerForConcurrentProductsWithSystemOptionDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
	{
		// Checked before any cast or event subscription, so a null __value is reported here under
		// its parameter name instead of surfacing later when a member or the subscription uses a
		// null field.
		Guard.ThrowIf.Argument.IsNull(
			__value,
			nameof(__value)
		);

		Guard.ThrowIf.Argument.IsNull(
			logger,
			nameof(logger)
		);

		// Stored before anything else runs; every logging member reads this one logger, and the
		// constructor does no logging itself.
		this._logger = logger;
		// Each explicit cast throws InvalidCastException if __value lacks that interface, so the
		// wrapped object must implement all six. The same reference is kept once per interface,
		// and each member forwards through the field of the interface it belongs to.
		this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
		this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>)__value;
		this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
		this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>)__value;
		this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>)__value;
		this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
		// The wrapper's own event accessors only touch the private backing event, so handlers
		// registered on the wrapper are reached only through this relay handler attached to the
		// inner object.
		this.__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
	}

	/// <summary>
	/// Explicit implementation of the non-generic IConcurrentDataCache member, reachable only
	/// through a reference of that interface type. It forwards through __item0 and returns the
	/// non-generic entry, while the public overload below forwards through __item1.
	/// </summary>
	global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		// The logged name is ConcurrentProductsWithSystemOptionDataCache.GetCacheEntryOrNull, not
		// this wrapper's type name, and both GetCacheEntryOrNull overloads log the same string, so
		// the log alone does not tell them apart.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.GetCacheEntryOrNull";
		// The builder holds "type name = value " pairs, each ending in a space; for an instanceId
		// that formats as 42 the text is "Eldeza.ModelsRepository.DataProvider.InstanceId
		// instanceId = 42 ".
		var __argumentsBuilder = new StringBuilder();
		// The interpolation calls the argument's ToString before the logger is reached, so this
		// formatting cost is paid even when Debug entries are not written.
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		// The template's placeholders are filled in order: MethodName from the constant, Arguments
		// from the built text.
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		// Started after the entry log and stopped before the exit log, so the measured time covers
		// only the inner call; ElapsedMilliseconds is whole milliseconds, so a call taking 0.7 ms
		// logs 0.
		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Whatever the inner call returns, including null, is logged and returned unchanged;
			// the wrapper adds no caching or checks of its own.
			global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				__methodName,
				__returnValue,
				__stopwatch.ElapsedMilliseconds
			);
			return __returnValue;
		}
		catch(global::System.Exception __ex)
		{
			// Failed calls log at Warning level with the exception object; no elapsed time is
			// written on this path because the stopwatch is never stopped or read here.
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			// A bare throw rethrows the same exception with its original stack trace, so callers
			// see the inner failure as if no wrapper were present.
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache{ProductsWithSystemOptionData}"/>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		// Public implementation of the generic IConcurrentDataCache member; it is the overload
		// callers get through a reference of this class's type, and it returns the typed entry.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.GetCacheEntryOrNull";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Forwarded through __item1, the generic interface view of the same inner object.
			global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				__methodName,
				__returnValue,
				__stopwatch.ElapsedMilliseconds
			);
			return __returnValue;
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId)"/>
	public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		// ContainsDataEntry belongs to IConcurrentDataCacheBase, so it forwards through __item2
		// rather than the internal interface field.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.ContainsDataEntry";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The boolean result is logged through the ReturnValue placeholder and then returned
			// as is.
			bool __returnValue = this.__item2.ContainsDataEntry(instanceId);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				__methodName,
				__returnValue,
				__stopwatch.ElapsedMilliseconds
			);
			return __returnValue;
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId)"/>
	public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		// The parameter here is named id, so the argument text is labelled "id =" rather than
		// "instanceId =".
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.EnsureCacheEntryCreated";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// This method returns nothing, so the success entry below uses a template without a
			// ReturnValue placeholder.
			this.__item3.EnsureCacheEntryCreated(id);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns for {ElapsedTime} ms",
				__methodName,
				__stopwatch.ElapsedMilliseconds
			);
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{ProductsWithSystemOptionData}.PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId, global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData)"/>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.PushData";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		// Arguments are appended in parameter order; for id 7 and data formatting as D, the text
		// ends "...InstanceId id = 7 ...IProductsWithSystemOptionData dataCache = D ".
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData dataCache = {dataCache} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Both arguments go to the inner object unchanged, and the entry it returns is logged
			// and handed back to the caller.
			global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __returnValue = this.__item3.PushData(id,dataCache);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				__methodName,
				__returnValue,
				__stopwatch.ElapsedMilliseconds
			);
			return __returnValue;
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{ProductsWithSystemOptionData}.UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry{ProductsWithSystemOptionData}, global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData)"/>
	public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> entry, global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData dataCache)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.UpdateData";
		var __argumentsBuilder = new StringBuilder();
		// The entry is written through its ToString; a null entry interpolates as an empty value,
		// and it is still forwarded to the inner object.
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> entry = {entry} ");
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData dataCache = {dataCache} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Forwarded through __item3; any check on entry or dataCache is left to the inner
			// object, and its exceptions reach the catch below.
			this.__item3.UpdateData(entry,dataCache);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns for {ElapsedTime} ms",
				__methodName,
				__stopwatch.ElapsedMilliseconds
			);
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{ProductsWithSystemOptionData}.ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry{ProductsWithSystemOptionData})"/>
	public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> entry)
	{
		// Both ClearData overloads log the same name; only the argument text, labelled "entry ="
		// here and "id =" in the other overload, shows which one ran.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.ClearData";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> entry = {entry} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Forwarded with the entry object itself, while the overload below passes only an id
			// to the inner object.
			this.__item3.ClearData(entry);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns for {ElapsedTime} ms",
				__methodName,
				__stopwatch.ElapsedMilliseconds
			);
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{ProductsWithSystemOptionData}.ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId)"/>
	public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.ClearData";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Forwarded through __item3 with the id unchanged; the void success template applies
			// as in the other ClearData overload.
			this.__item3.ClearData(id);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns for {ElapsedTime} ms",
				__methodName,
				__stopwatch.ElapsedMilliseconds
			);
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{ProductsWithSystemOptionData}.ForeachDataBasedOn"/>
	public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>> handler, TCallContext callContext)
	{
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.ForeachDataBasedOn";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		// A delegate formats through the default ToString, which yields its type name, so the log
		// shows the Action type rather than the target method.
		__argumentsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>> handler = {handler} ");
		// typeof(TCallContext) gives the closed type at run time, so with an int context the text
		// reads "System.Int32 callContext = 5 ".
		__argumentsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// handler and callContext reach the inner object unchanged; any time the inner object
			// spends running handler falls inside the measured interval, and an exception thrown
			// from handler is logged here as this method's failure.
			this.__item3.ForeachDataBasedOn(instanceId,handler,callContext);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns for {ElapsedTime} ms",
				__methodName,
				__stopwatch.ElapsedMilliseconds
			);
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation.GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId)"/>
	public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
	{
		// GetOrAddDataCacheEntry belongs to IConcurrentDataCacheWithCreation, so it is forwarded
		// through __item4.
		const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.GetOrAddDataCacheEntry";
		var __argumentsBuilder = new StringBuilder();
		__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
		this._logger.Debug(
			"{MethodName} is called {Arguments}",
			__methodName,
			__argumentsBuilder.ToString()
		);

		var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The entry returned by the inner object is logged and returned unchanged.
			global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
			__stopwatch.Stop();
			this._logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				__methodName,
				__returnValue,
				__stopwatch.ElapsedMilliseconds
			);
			return __returnValue;
		}
		catch(global::System.Exception __ex)
		{
			this._logger.Warning(
				"{MethodName} throws {@Exception}",
				__methodName,
				__ex
			);
			throw;
		}
	}

	///<inheritdoc cref="global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.DataId"/>
	public global::System.Type DataId
	{
		// Even the property getter goes through the logging sequence, so each read of DataId
		// writes two Debug entries or a Warning.
		get
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.get_DataId";
			// A getter has no arguments, so the builder stays empty and the Arguments placeholder
			// receives an empty string.
			var __argumentsBuilder = new StringBuilder();
			this._logger.Debug(
				"{MethodName} is called {Arguments}",
				__methodName,
				__argumentsBuilder.ToString()
			);

			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// DataId is read from the IConcurrentDataCacheBase view of the inner object.
				global::System.Type __returnValue = this.__item2.DataId;
				__stopwatch.Stop();
				this._logger.Debug(
					"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
					__methodName,
					__returnValue,
					__stopwatch.ElapsedMilliseconds
				);
				return __returnValue;
			}
			catch(global::System.Exception __ex)
			{
				this._logger.Warning(
					"{MethodName} throws {@Exception}",
					__methodName,
					__ex
				);
				throw;
			}
		}
	}

	///<summary>
	/// This event is simple re-emitted from the inner decorated instance
	///</summary>
	event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>.DataCacheEntryRequested
	{
		// Adding a handler changes only the wrapper's private backing event, never the inner
		// object's event, which keeps just the relay attached in the constructor.
		add
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.add_DataCacheEntryRequested";
			var __argumentsBuilder = new StringBuilder();
			// value is the accessor's implicit parameter and may be null, as the nullable
			// annotation allows.
			__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			this._logger.Debug(
				"{MethodName} is called {Arguments}",
				__methodName,
				__argumentsBuilder.ToString()
			);

			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Combining with a null value leaves the invocation list unchanged, and adding the
				// same handler twice makes it run twice per raised event.
				this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
				__stopwatch.Stop();
				this._logger.Debug(
					"{MethodName} returns for {ElapsedTime} ms",
					__methodName,
					__stopwatch.ElapsedMilliseconds
				);
			}
			catch(global::System.Exception __ex)
			{
				this._logger.Warning(
					"{MethodName} throws {@Exception}",
					__methodName,
					__ex
				);
				throw;
			}
		}

		remove
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithSystemOptionDataCache.remove_DataCacheEntryRequested";
			var __argumentsBuilder = new StringBuilder();
			// The removal is logged the same way as the addition, under the
			// remove_DataCacheEntryRequested name.
			__argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
			this._logger.Debug(
				"{MethodName} is called {Arguments}",
				__methodName,
				__argumentsBuilder.ToString()
			);

			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Removal drops the last matching occurrence of value; removing a handler that was
				// never added leaves the list unchanged without an error.
				this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
				__stopwatch.Stop();
				this._logger.Debug(
					"{MethodName} returns for {ElapsedTime} ms",
					__methodName,
					__stopwatch.ElapsedMilliseconds
				);
			}
			catch(global::System.Exception __ex)
			{
				this._logger.Warning(
					"{MethodName} throws {@Exception}",
					__methodName,
					__ex
				);
				throw;
			}
		}

	}

	///<summary>
	/// This event is simple re-emitted from the inner decorated instance
	///</summary>
	private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

	///<summary>
	/// This event is simple re-emitted from the inner decorated instance
	///</summary>
	private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
	{
		// The null-conditional invoke reads the event once and does nothing when no handler is
		// attached; handlers run on whichever thread the inner object raises its event, and this
		// relay writes no log entries.
		this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
	}

	/// <summary>
	/// Holds the wrapped object as IConcurrentDataCache; used only by the non-generic
	/// GetCacheEntryOrNull.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

	/// <summary>
	/// Holds the same object as the generic IConcurrentDataCache; used by the public
	/// GetCacheEntryOrNull.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __item1;

	/// <summary>
	/// Holds the same object as IConcurrentDataCacheBase; used by ContainsDataEntry and DataId.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

	/// <summary>
	/// Holds the same object as the internal interface; used for EnsureCacheEntryCreated, PushData,
	/// UpdateData, both ClearData overloads and ForeachDataBasedOn, and for the constructor's event
	/// subscription.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __item3;

	/// <summary>
	/// Holds the same object as IConcurrentDataCacheWithCreation; used by GetOrAddDataCacheEntry.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData> __item4;

	/// <summary>
	/// Holds the same object cast to IConcurrentSimpleDataCache.
	/// </summary>
	private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

	/// <summary>
	///Instance of the <see cref="global::Prisarix.Common.Logging.ILogger"/> interface used for logging purposes.
	/// </summary>
	private readonly global::Prisarix.Common.Logging.ILogger _logger;
} //class
