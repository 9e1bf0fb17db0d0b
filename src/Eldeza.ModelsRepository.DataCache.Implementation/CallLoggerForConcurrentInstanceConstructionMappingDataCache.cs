/*
 * Wraps one cache object, passed in as a plain object, so that every call made through any of the
 * six data-cache interfaces is logged and timed and then forwarded to that object. The constructor
 * casts the object once per interface and keeps each view in its own field. Each member then
 * follows the same steps: it builds an argument string, writes a debug entry, starts a stopwatch,
 * and calls the matching view. On success it logs the result and the elapsed milliseconds; on
 * failure it logs a warning and rethrows. The DataCacheEntryRequested event is relayed: the
 * constructor subscribes to the wrapped object's event and re-raises it to handlers attached to
 * the wrapper.
 */
#pragma warning disable CA1861 // We are ok with reusing of constant arrays
#pragma warning disable CA1852 // Type can be sealed
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	using System;
	using Eldeza.ModelsRepository.DataCache;
	using Eldeza.ModelsRepository.DataCache.Constructions;
	using Eldeza.ModelsRepository.DataProvider;
	using Prisarix.Common.Logging;

	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these wrapper members instead of stopping
	/// inside them.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentInstanceConstructionMappingDataCache
		 : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>
		 , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>
		 , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>
		 , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase
		 , global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache
		 , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
	{
		/// <summary>
		/// Each __item field holds the same wrapped object, seen through one interface. A member
		/// forwards through the field whose interface declares it: ContainsDataEntry and DataId use
		/// __item2, the Internal-only members use __item3, and GetOrAddDataCacheEntry uses __item4.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData> __item1;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData> __item3;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData> __item4;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Receives every entry written by this wrapper; the constructor guarantees it is not null.
		/// </summary>
		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Holds the handlers subscribed through the wrapper. This list is separate from the
		/// wrapped object's own subscriber list, and the relay method below is what invokes it.
		/// </summary>
		private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

		/// <summary>
		/// Explicit implementation, so the event is reachable only through
		/// IConcurrentDataCacheInternal. Add and remove change the wrapper's private event, not the
		/// wrapped object's list, and each is logged and timed like a method call.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<InstanceConstructionMappingData>.DataCacheEntryRequested
		{
			add
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.add_DataCacheEntryRequested";

				var stringBuilder = new global::System.Text.StringBuilder();
				// A delegate does not override ToString, so the text after "value =" is the
				// handler's delegate type name, not the target method being subscribed.
				stringBuilder.Append($"{typeof(InitializeDataCacheEventHandler)}? value = {value} ");

				_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

				// The stopwatch is stopped and reported only on the success path, so a failing
				// call logs the exception but no elapsed time.
				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

				try
				{
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;

					stopwatch.Stop();
					// ElapsedMilliseconds is a whole number that truncates, so a call taking 0.8
					// ms logs as 0 ms.
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					// A bare throw rethrows the same exception with its original stack trace, so
					// callers see the wrapped cache's failure unchanged after it has been logged.
					throw;
				}
			}
			remove
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.remove_DataCacheEntryRequested";

				var stringBuilder = new global::System.Text.StringBuilder();
				stringBuilder.Append($"{typeof(InitializeDataCacheEventHandler)}? value = {value} ");

				_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

				try
				{
					// Removing a handler that was never added leaves the delegate unchanged and
					// does not throw.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;

					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Invoked by the wrapped object's event. With no handlers on the wrapper, the
		/// null-conditional call does nothing; the field is read once, so a handler removed
		/// concurrently cannot cause a null call here.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}

		/// <summary>
		/// The order matters: both arguments are checked for null before any cast. Each cast throws
		/// InvalidCastException if the object lacks that interface, so construction fails unless
		/// all six are implemented.
		/// </summary>
		internal CallLoggerForConcurrentInstanceConstructionMappingDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

			// After this subscription the wrapped object's delegate list refers to this wrapper,
			// so the wrapper stays reachable for as long as the wrapped object does.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}

		/// <summary>
		/// Non-generic overload reached only through IConcurrentDataCache. It logs the same method
		/// name as the generic overload below, so log entries alone do not show which interface was
		/// called.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.GetCacheEntryOrNull";

			var stringBuilder = new global::System.Text.StringBuilder();
			// For an id whose ToString gives 42, the argument text is the full InstanceId type
			// name, then " instanceId = 42 ", with a trailing space.
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var __returnValue = __item0.GetCacheEntryOrNull(instanceId);

				stopwatch.Stop();
				// A null result, meaning no entry for the id, is logged and returned like any
				// other value.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public IDataCacheEntry<InstanceConstructionMappingData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.GetCacheEntryOrNull";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Goes through the generic view, so the caller receives the typed entry without a
				// cast.
				var __returnValue = __item1.GetCacheEntryOrNull(instanceId);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.ContainsDataEntry";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Answers from __item2, the base view, which is the same object the other views
				// refer to.
				var __returnValue = __item2.ContainsDataEntry(instanceId);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.EnsureCacheEntryCreated";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Returns nothing, so the success entry carries only the elapsed time.
				__item3.EnsureCacheEntryCreated(id);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public IDataCacheEntry<InstanceConstructionMappingData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData dataCache)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.PushData";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData)} dataCache = {dataCache} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// The entry returned by the wrapped cache goes back to the caller unchanged, after
				// being logged.
				var __returnValue = __item3.PushData(id, dataCache);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public void UpdateData(IDataCacheEntry<InstanceConstructionMappingData> entry, global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData dataCache)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.UpdateData";

			var stringBuilder = new global::System.Text.StringBuilder();
			// A literal type name is used here because typeof on a closed generic prints in
			// backtick form, such as IDataCacheEntry`1[...], instead of the angle-bracket form
			// written here.
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData> entry = {entry} ");
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData)} dataCache = {dataCache} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item3.UpdateData(entry, dataCache);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public void ClearData(IDataCacheEntry<InstanceConstructionMappingData> entry)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.ClearData";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData> entry = {entry} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item3.ClearData(entry);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Shares the logged method name with the entry-based overload; the argument text, "id ="
		/// versus "entry =", tells the two apart in the log.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.ClearData";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				__item3.ClearData(id);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, IDataCacheEntry<InstanceConstructionMappingData>> handler, TCallContext callContext)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.ForeachDataBasedOn";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
			// "TCallContext" stays literal text in this line, while the next line's typeof gives
			// the actual type. For example, with an int context of 5 it reads "System.Int32
			// callContext = 5 ".
			stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.InstanceConstructionMappingData>> handler = {handler} ");
			stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// The handler and context are passed on unchanged. The measured time covers
				// everything the wrapped call does before it returns, including any handler calls
				// made in that time.
				__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public IDataCacheEntry<InstanceConstructionMappingData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.GetOrAddDataCacheEntry";

			var stringBuilder = new global::System.Text.StringBuilder();
			stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Uses the creation view; the logged return value is whatever entry the wrapped
				// cache supplies for the id, whether it already existed or was added.
				var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		public global::System.Type DataId
		{
			get
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentInstanceConstructionMappingDataCache.get_DataId";

				// The property has no arguments, so the builder stays empty and the Arguments
				// value in the first entry is an empty string.
				var stringBuilder = new global::System.Text.StringBuilder();


				_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());

				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

				try
				{
					// Every read of DataId is forwarded and writes its own pair of debug entries,
					// so repeated reads each show up in the log.
					var __returnValue = __item2.DataId;

					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);

					return __returnValue;
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
		}
	}
}
