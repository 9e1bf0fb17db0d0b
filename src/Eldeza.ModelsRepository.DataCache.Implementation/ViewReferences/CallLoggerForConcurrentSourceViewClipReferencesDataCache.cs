/*
 * Exposes one cache object through six cache interfaces and forwards each member to it with the
 * same call logging. Each call writes a debug entry with the method name and argument text, then
 * either a debug entry with the return value (when there is one) and elapsed milliseconds, or a
 * warning with the exception followed by a rethrow. The constructor casts the single object to
 * each interface once and stores the results. Each member then calls through the field typed as
 * the interface that declares it. The DataCacheEntryRequested event is relayed rather than
 * forwarded: the wrapper listens to the inner cache's event and re-raises it to its own
 * subscribers, and their add and remove calls are logged.
 */
#pragma warning disable CS0618
namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
	using global::Eldeza.ModelsRepository.DataCache;
	using global::Eldeza.ModelsRepository.DataCache.ViewReferences;
	using global::Eldeza.ModelsRepository.DataProvider;
	using global::Prisarix.Common.Logging;
	using System;
	using System.Diagnostics;
	using System.Text;

	/// <summary>
	/// As in the collector wrapper, the step-through attribute keeps the debugger from halting
	/// inside these forwarding members.
	/// </summary>
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	internal sealed class CallLoggerForConcurrentSourceViewClipReferencesDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
	{

		/// <summary>
		/// All six fields refer to the same object passed to the constructor and differ only in
		/// static type, which picks the overload or explicit implementation each member calls.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> __item1;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> __item3;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> __item4;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Backing event for the relayed DataCacheEntryRequested; it stores only handlers added to
		/// this wrapper, not the inner cache's subscribers.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

		/// <summary>
		/// Implemented explicitly, so it is reachable only through IConcurrentDataCacheInternal;
		/// add and remove touch only the private event above, never the inner cache's subscriber
		/// list.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>.DataCacheEntryRequested
		{
			add
			{
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.add_DataCacheEntryRequested";

				var __arguments = new StringBuilder();

				__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

				_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

				var __stopwatch = Stopwatch.StartNew();

				try
				{
					// Adding a null handler leaves the event unchanged, as C# delegate combination
					// does, but the call is still logged, with an empty value in the argument
					// text.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;

					__stopwatch.Stop();

					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

					throw;
				}
			}
			remove
			{
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.remove_DataCacheEntryRequested";

				var __arguments = new StringBuilder();

				__arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

				_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

				var __stopwatch = Stopwatch.StartNew();

				try
				{
					// Removing a handler that was never added leaves the event unchanged and does
					// not throw.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;

					__stopwatch.Stop();

					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

					throw;
				}
			}
		}

		/// <summary>
		/// Relay target subscribed to the inner cache in the constructor: it passes the inner event
		/// args through unchanged, and the null-conditional invoke makes it do nothing while the
		/// wrapper has no subscribers. The relay itself is not logged.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}

		/// <summary>
		/// __value is accepted as object and must implement all six interfaces cast below; the null
		/// guards run before any cast.
		/// </summary>
		internal CallLoggerForConcurrentSourceViewClipReferencesDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			// Each cast throws InvalidCastException if __value lacks that interface, so an object
			// missing any of the six cannot be wrapped.
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;

			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>)__value;

			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;

			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>)__value;

			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>)__value;

			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

			// The subscription is made last, after every field is set. From here the inner object
			// keeps a delegate to this wrapper, and nothing in this class removes it.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}

		/// <summary>
		/// Explicit non-generic form, reached when callers hold the wrapper as
		/// IConcurrentDataCache; it returns the untyped IDataCacheEntry through __item0. The public
		/// method below returns the typed entry through __item1. Both log the same method name, so
		/// the log does not show which one was called.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.GetCacheEntryOrNull";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				var __result = __item0.GetCacheEntryOrNull(instanceId);

				// The stopwatch is stopped before the return value is logged, so logging time is
				// not counted in the elapsed milliseconds.
				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.GetCacheEntryOrNull";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				var __result = __item1.GetCacheEntryOrNull(instanceId);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.ContainsDataEntry";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// ContainsDataEntry and the DataId getter both go through __item2, the base
				// interface that declares them.
				var __result = __item2.ContainsDataEntry(instanceId);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.EnsureCacheEntryCreated";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// From here through ForeachDataBasedOn, members are forwarded to __item3, the
				// internal interface that also supplies the relayed event.
				__item3.EnsureCacheEntryCreated(id);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData dataCache)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.PushData";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

			__arguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData dataCache = {dataCache} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// PushData logs both id and dataCache before the call and the returned entry after
				// it. If the inner call throws, nothing is returned and the warning is the last
				// log entry for the call.
				var __result = __item3.PushData(id, dataCache);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> entry, global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData dataCache)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.UpdateData";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> entry = {entry} ");

			__arguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData dataCache = {dataCache} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				__item3.UpdateData(entry, dataCache);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		/// <summary>
		/// The two ClearData overloads share one logged name; the argument text tells them apart,
		/// naming an entry argument here and an id argument in the next overload.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> entry)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.ClearData";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> entry = {entry} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				__item3.ClearData(entry);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.ClearData";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				__item3.ClearData(id);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>> handler, TCallContext callContext)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.ForeachDataBasedOn";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

			__arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData>> handler = {handler} ");

			// TCallContext is known only at run time, so its type name comes from typeof; for
			// TCallContext = int and callContext = 5, the text reads "System.Int32 callContext = 5
			// ".
			__arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// handler and callContext reach the inner cache unchanged. Any exception that
				// escapes the inner call, including one from handler if the inner cache lets it
				// through, is logged here as a ForeachDataBasedOn failure and rethrown.
				__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ISourceViewClipReferencesData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.GetOrAddDataCacheEntry";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// GetOrAddDataCacheEntry is the only member that goes through __item4, the
				// creation interface.
				var __result = __item4.GetOrAddDataCacheEntry(instanceId);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public global::System.Type DataId
		{
			get
			{
				// The property getter gets the same logging as the methods, under the accessor
				// name get_DataId.
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesDataCache.get_DataId";

				var __arguments = new StringBuilder();

				// The getter has no arguments, so the builder stays empty and this entry logs an
				// empty Arguments value.
				_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

				var __stopwatch = Stopwatch.StartNew();

				try
				{
					var __result = __item2.DataId;

					__stopwatch.Stop();

					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

					return __result;
				}
				catch (Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

					throw;
				}
			}
		}
	}
}
#pragma warning restore CS0618
