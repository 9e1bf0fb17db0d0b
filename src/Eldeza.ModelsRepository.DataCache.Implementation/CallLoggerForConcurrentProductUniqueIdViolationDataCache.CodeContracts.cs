/*
 * Wraps one cache object and adds logging to each call. The object is cast once, in the
 * constructor, to six interfaces, and each member forwards to the view whose interface declares
 * it. Every forwarded call is logged three ways: a debug line with the method name and formatted
 * arguments before the call, a debug line with the return value (when there is one) and elapsed
 * milliseconds after it, and a warning with the exception before rethrowing. The
 * `DataCacheEntryRequested` event is relayed rather than forwarded: the constructor subscribes a
 * private handler to the wrapped object's event, and that handler re-raises it to the proxy's own
 * subscribers.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// Because of `DebuggerStepThrough`, the debugger steps through this class's logging code
	/// instead of stopping in it. The class must be built with an object that implements all six
	/// field interfaces. Callers that hold any of those interfaces can use the proxy wherever the
	/// wrapped object was used.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
	internal sealed class CallLoggerForConcurrentProductUniqueIdViolationDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>
	{
		/// <summary>
		/// The fields are six views of the same constructor argument. This one serves only the
		/// explicit non-generic `GetCacheEntryOrNull`.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		/// <summary>
		/// This view serves the public generic `GetCacheEntryOrNull`.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __item1;
		/// <summary>
		/// This view serves `ContainsDataEntry` and the `DataId` getter.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		/// <summary>
		/// Most writes and iteration go through this view: `EnsureCacheEntryCreated`, `PushData`,
		/// `UpdateData`, both `ClearData` overloads and `ForeachDataBasedOn`. The constructor also
		/// subscribes to its event through this view.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __item3;
		/// <summary>
		/// This view serves `GetOrAddDataCacheEntry`.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __item4;
		/// <summary>
		/// This is cast in the constructor along with the others, so building the proxy fails if
		/// the object lacks this interface.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Receives debug entries for calls and returns, and warning entries for exceptions.
		/// </summary>
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Stores the handlers added through the proxy. The relay method raises it whenever the
		/// wrapped object raises its own event, so subscribers never attach to the wrapped object
		/// directly.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Explicit implementation. Add and remove change only the proxy's private event, and they
		/// are logged like the forwarded methods.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>.DataCacheEntryRequested
		{
			add
			{
				// The logged name is this constant, which names the wrapped class rather than the
				// proxy.
				const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.add_DataCacheEntryRequested";
				global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
				// The handler is formatted through string interpolation, so a null handler gives
				// empty text after the equals sign.
				__arguments.Append( $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
				// Timing starts after the entry log, so the log call is not counted in the elapsed
				// time.
				global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try{
					// Delegate combination. Adding the same handler twice makes it run twice per
					// relayed event.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					__stopwatch.Stop();
					// No return value is logged because an accessor returns nothing.
					global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
				}catch(global::System.Exception __exception){
					// On failure the stopwatch is left running and no elapsed time is logged. The
					// bare `throw` rethrows with the original stack trace.
					global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
					throw;
				}
			}
			remove
			{
				// Same pattern as add, but logged under the remove accessor name.
				const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.remove_DataCacheEntryRequested";
				global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
				__arguments.Append( $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
				global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try{
					// Delegate removal takes off the last matching handler. Removing one that was
					// never added, or null, leaves the event unchanged.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					__stopwatch.Stop();
					global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
				}catch(global::System.Exception __exception){
					global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
					throw;
				}
			}
		}
		/// <summary>
		/// The relay target for the wrapped object's event. The wrapped object raises, this method
		/// runs, and then the proxy's own subscribers run.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			 // The null-conditional call reads the delegate once. With no subscribers this does
			 // nothing, and the event is not logged.
			 Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke( eventArgs);
		}
		internal CallLoggerForConcurrentProductUniqueIdViolationDataCache(
			object __value,
			global::Prisarix.Common.Logging.ILogger logger)
		{
			// Null checks come before any cast, so a null argument fails here instead of producing
			// a null view.
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
			// Each cast throws `InvalidCastException` if the object lacks that interface. A
			// failure stops construction before the logger is set and before the event is
			// subscribed.
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache) __value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>) __value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase) __value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>) __value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>) __value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache) __value;
			// Assigned after all casts succeed, so a logger is only kept by a fully built proxy.
			_logger = logger;
			// Subscribing last means the wrapped object only reaches the relay once every field is
			// set. The wrapped object then holds a reference to this proxy, and this class never
			// unsubscribes.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}
		/// <summary>
		/// Explicit non-generic version, reached only through an `IConcurrentDataCache` reference.
		/// It logs under the same name as the generic overload below, so log lines alone do not
		/// tell the two apart.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.GetCacheEntryOrNull";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The result may be null, as the method name says. Null is logged and returned
				// unchanged.
				global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValue = __item0.GetCacheEntryOrNull( instanceId);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
				return  __returnValue;
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			// The same constant as the explicit version, so both overloads share one log name.
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.GetCacheEntryOrNull";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// Forwarded through the generic view. The entry type carries the violation data
				// type argument.
				global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __returnValue = __item1.GetCacheEntryOrNull( instanceId);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
				return  __returnValue;
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.ContainsDataEntry";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The result comes entirely from the wrapped object. The proxy keeps no cache
				// state of its own.
				bool __returnValue = __item2.ContainsDataEntry( instanceId);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
				return  __returnValue;
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			// Uses the parameter name `id`, so the logged argument reads `id = …` rather than
			// `instanceId = …`.
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.EnsureCacheEntryCreated";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// Void forward. Exit logging only reports elapsed time.
				__item3.EnsureCacheEntryCreated( id);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id,global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData dataCache)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.PushData";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			// Arguments are appended in parameter order, each ending with a space, giving text
			// like `…InstanceId id = A …IProductUniqueIdViolationData dataCache = B `.
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			__arguments.Append( $"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData dataCache = {dataCache} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The entry returned by the wrapped object is passed back as is. The proxy does
				// not wrap the entry, so later calls on it are not logged.
				global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __returnValue = __item3.PushData( id, dataCache);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
				return  __returnValue;
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> entry,global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData dataCache)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.UpdateData";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			// The entry is formatted through its `ToString`, so what appears in the log depends on
			// the entry type.
			__arguments.Append( $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> entry = {entry} ");
			__arguments.Append( $"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData dataCache = {dataCache} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// `entry` and `dataCache` are passed unchanged to the wrapped object.
				__item3.UpdateData( entry, dataCache);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> entry)
		{
			// The same log name as the id overload below, so only the formatted argument shows
			// which `ClearData` ran.
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.ClearData";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> entry = {entry} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				__item3.ClearData( entry);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			// This overload takes an id instead of an entry. The text after `{Arguments}` shows
			// `id = …`.
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.ClearData";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// Forwarded to the id overload of the wrapped object.
				__item3.ClearData( id);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId,global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>> handler,TCallContext callContext)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.ForeachDataBasedOn";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			// A delegate formatted by interpolation shows its type name, not the target method.
			__arguments.Append( $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>> handler = {handler} ");
			// The type name is taken at run time from the generic argument. For `TCallContext` =
			// `int` and value 5 this appends `System.Int32 callContext = 5 `.
			__arguments.Append( $"{typeof(TCallContext)} callContext = {callContext} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The wrapped object calls `handler` during this call. Any exception from the
				// handler passes through the catch below and is logged as a warning from
				// `ForeachDataBasedOn`.
				__item3.ForeachDataBasedOn( instanceId, handler, callContext);
				__stopwatch.Stop();
				// The elapsed time includes all handler invocations made during the iteration.
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms",  __methodName,  __stopwatch.ElapsedMilliseconds);
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwarded through the creation view. Unlike `GetCacheEntryOrNull`, its name implies an
		/// entry is created when missing.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.GetOrAddDataCacheEntry";
			global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
			__arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
			global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The returned entry comes from the wrapped object, so repeated calls with one id
				// return whatever that object yields.
				global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData> __returnValue = __item4.GetOrAddDataCacheEntry( instanceId);
				__stopwatch.Stop();
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
				// Returned without wrapping, like every entry this proxy hands out.
				return  __returnValue;
			}catch(global::System.Exception __exception){
				global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public global::System.Type DataId
		{
			// Property reads are logged and timed like method calls, so each access to `DataId`
			// writes two debug lines.
			get
			{
				const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductUniqueIdViolationDataCache.get_DataId";
				global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
				// A getter has no arguments, so the builder stays empty and the entry log shows
				// empty `{Arguments}`.
				global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}",  __methodName,  __arguments.ToString());
				global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try{
					// Read through the base view on every access. The proxy does not cache it.
					global::System.Type __returnValue = __item2.DataId;
					__stopwatch.Stop();
					global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",  __methodName,  __returnValue,  __stopwatch.ElapsedMilliseconds);
					return  __returnValue;
				}catch(global::System.Exception __exception){
					// A failing getter is logged like the methods, and the exception is rethrown
					// unchanged.
					global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}",  __methodName,  __exception);
					throw;
				}
			}
		}
	}
}
