/*
 * Wraps one ElementProportion data cache object and adds logging around every member it exposes
 * through six cache interfaces. Each member follows the same path: it builds a text of its
 * arguments, logs a debug entry, starts a stopwatch, forwards the call to the wrapped object, then
 * logs the return value and elapsed milliseconds. If the call throws, it logs a warning and
 * rethrows the same exception. The constructor casts the single wrapped object once per interface
 * and subscribes to its entry-requested event. Handlers attached to the proxy are then reached
 * through that event.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// Members are implemented once, either as public methods or as one explicit implementation, so
	/// every interface view of the proxy reaches the same logging path. Log entries use member
	/// names of ConcurrentElementProportionDataCache rather than this class's name.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentElementProportionDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ElementProportion>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ElementProportion>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ElementProportion>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
	{
		/// <summary>
		/// These six fields all refer to the same wrapped object, cast to a different interface.
		/// Each member forwards through the field whose interface declares it, so an
		/// interface-specific implementation in the wrapped object is the one that runs.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ElementProportion> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ElementProportion> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ElementProportion> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// This logger is shared by every member. Debug receives call and return entries, and
		/// Warning receives exceptions.
		/// </summary>
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// This private backing event holds the handlers added through the proxy. It is separate
		/// from the wrapped object's event, which the constructor subscribes to with a single relay
		/// method.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// This is an explicit implementation, so the event can only be reached through
		/// IConcurrentDataCacheInternal. Adding or removing a handler changes only the proxy's own
		/// backing event and never touches the wrapped object.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ElementProportion>.DataCacheEntryRequested
		{
			add
			{
				const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.add_DataCacheEntryRequested";
				// The argument text comes from string interpolation, which calls ToString on each
				// argument. It is built on every call, before the logger is invoked.
				var __currentMethodArguments = new global::System.Text.StringBuilder();
				__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
				// The stopwatch is stopped only on success, so warning entries carry no elapsed
				// time.
				var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// This combines the handler into the backing event's delegate. If value is
					// null, the list stays unchanged.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					// The structured placeholder passes the exception object itself to the logger.
					// The bare rethrow then keeps the original stack trace for the caller.
					_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
					throw;
				}
			}
			remove
			{
				const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.remove_DataCacheEntryRequested";
				var __currentMethodArguments = new global::System.Text.StringBuilder();
				__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
				var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// If value is not currently subscribed, removing it leaves the invocation list
					// as it was.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
					throw;
				}
			}
		}
		/// <summary>
		/// This relay is the one handler the constructor attaches to the wrapped object. It passes
		/// the wrapped object's event arguments unchanged to whatever handlers were added through
		/// the proxy.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			// The null-conditional call makes a raise with no proxy subscribers a no-op. Handlers
			// run in the order they were added, on the raising thread.
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// The wrapped object is typed as object and must implement all six interfaces. Each cast
		/// below throws InvalidCastException if even one is missing, so construction fails instead
		/// of leaving a partly usable proxy.
		/// </summary>
		internal CallLoggerForConcurrentElementProportionDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// The null checks run before any cast or field assignment, so a null argument fails
			// with the guard's exception rather than a null reference during the casts.
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ElementProportion>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ElementProportion>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ElementProportion>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			// This subscription gives the wrapped object a reference to the proxy through its
			// invocation list. The constructor adds the handler but never removes it.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}
		/// <summary>
		/// This explicit implementation serves callers that hold the non-generic
		/// IConcurrentDataCache and returns the untyped entry. It logs under the same method name
		/// as the generic overload below, so only the declared interface tells the two apart in the
		/// log.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.GetCacheEntryOrNull";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// A null return is passed through and logged as the return value, not treated as
				// an error.
				var __value = __item0.GetCacheEntryOrNull(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
				return __value;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// This typed lookup goes through the generic interface and returns an entry typed for
		/// ElementProportion, or null as returned by the wrapped object.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.GetCacheEntryOrNull";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __value = __item1.GetCacheEntryOrNull(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
				return __value;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.ContainsDataEntry";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The boolean result comes straight from the wrapped object's
				// IConcurrentDataCacheBase view. The proxy adds no caching of its own, so repeated
				// calls each reach the wrapped object.
				var __value = __item2.ContainsDataEntry(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
				return __value;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// This overload has no return value, so its success entry logs only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.EnsureCacheEntryCreated";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ElementProportion dataCache)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.PushData";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			// Both arguments are appended to one builder, so the logged text lists id first and
			// then the ElementProportion text, each followed by a space.
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.ElementProportion dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The entry returned by the wrapped object is returned as is. Any later UpdateData
				// or ClearData call with that entry goes back through the proxy and is logged as
				// well.
				var __value = __item3.PushData(id, dataCache);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
				return __value;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// The entry argument is forwarded unchanged. Its interpolated text in the log comes from
		/// the entry's own ToString.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion> entry, global::Eldeza.ModelsRepository.DataCache.ElementProportion dataCache)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.UpdateData";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ElementProportion> entry = {entry} ");
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.ElementProportion dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// ClearData has two overloads that share one method name in the log. Only the argument
		/// text, an entry or an id, distinguishes them.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion> entry)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.ClearData";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ElementProportion> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.ClearData";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// The handler and callContext are forwarded unchanged, so the wrapped object invokes the
		/// handler directly. Each handler invocation is therefore not logged; only the enclosing
		/// call and its total elapsed time are.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion>> handler, TCallContext callContext)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.ForeachDataBasedOn";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			__currentMethodArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ElementProportion>> handler = {handler} ");
			// The type label comes from typeof(TCallContext), so the log shows the concrete
			// generic argument, such as System.Int32 when TCallContext is int.
			__currentMethodArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Any exception thrown by the handler inside the wrapped iteration surfaces here
				// and is logged as a warning for ForeachDataBasedOn before being rethrown.
				__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// This goes through the IConcurrentDataCacheWithCreation view. The logged return value is
		/// whatever entry the wrapped object returns, whether it already existed or was just added.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ElementProportion> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.GetOrAddDataCacheEntry";
			var __currentMethodArguments = new global::System.Text.StringBuilder();
			__currentMethodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
			var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __value = __item4.GetOrAddDataCacheEntry(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
				return __value;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
				throw;
			}
		}
		public global::System.Type DataId
		{
			get
			{
				const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentElementProportionDataCache.get_DataId";
				var __currentMethodArguments = new global::System.Text.StringBuilder();
				// The property has no arguments, so the builder stays empty and the call entry
				// logs an empty Arguments value.
				_logger.Debug("{MethodName} is called {Arguments}", MethodName, __currentMethodArguments.ToString());
				var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// The getter reads the wrapped object's DataId on every access, so each read
					// produces a pair of debug entries.
					var __value = __item2.DataId;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __value, __stopwatch.ElapsedMilliseconds);
					return __value;
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
					throw;
				}
			}
		}
	}
}
