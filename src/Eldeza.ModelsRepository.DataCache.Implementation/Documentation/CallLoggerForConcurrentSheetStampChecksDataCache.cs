/*
 * Wraps one SheetStampChecksData cache object and logs every call made to it through any of the
 * six cache interfaces it implements. The constructor casts that single object to each interface
 * and keeps one reference per interface. Each member forwards to the reference whose interface
 * declares it. Every member follows the same steps: log the arguments at Debug, time the forwarded
 * call with a stopwatch, then either log the result and elapsed milliseconds at Debug, or log the
 * exception at Warning and rethrow it. The DataCacheEntryRequested event is relayed: when the
 * wrapped cache raises it, the wrapper raises its own copy to handlers attached to the wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
	/// <summary>
	/// Класс обёртки для ConcurrentSheetStampChecksDataCache с логированием.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentSheetStampChecksDataCache :
		Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>,
		Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>,
		Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>,
		Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
		Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
		Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
	{		
		/// <summary>
		/// All six interface fields hold the same object passed to the constructor and differ only
		/// in static type. Each forwarded call therefore resolves against the interface that
		/// declares the member, which also reaches members the wrapped object implements
		/// explicitly.
		/// </summary>
		private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> __item1;
		private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> __item3;
		private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> __item4;
		private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Receives every Debug and Warning entry written below. It is assigned once in the
		/// constructor, after its null check.
		/// </summary>
		private readonly Prisarix.Common.Logging.ILogger _logger;
		
		/// <summary>
		/// Возникает при запросе создании записи о данных текущего кэша
		/// </summary>
		private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		
		/// <inheritdoc/>
		event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>.DataCacheEntryRequested
		{
			// Handlers attached here go into the wrapper's own private event, not onto the wrapped
			// cache. They run only when the wrapped cache raises its event and the relay method
			// below passes it on.
			add
			{
				// The logged name is built from ConcurrentSheetStampChecksDataCache and the
				// accessor name, not from this wrapper's class name.
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.add_DataCacheEntryRequested";

				var sb = new System.Text.StringBuilder();
				// Interpolating a delegate calls its ToString, which yields the delegate's type
				// name rather than the target method. A null handler renders as an empty string.
				sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				var stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// C# field-like events update their delegate with an atomic compare-and-swap,
					// so concurrent add and remove calls do not lose handlers. Adding null leaves
					// the list unchanged.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (System.Exception exception)
				{
					// The Debug return entry is skipped on this path and the stopwatch is never
					// stopped, so a failure is logged without any elapsed time.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					// A bare throw rethrows the original exception with its stack trace intact, so
					// callers see exactly what the wrapped code threw.
					throw;
				}
			}
			remove
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.remove_DataCacheEntryRequested";

				var sb = new System.Text.StringBuilder();
				sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				var stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added, or removing null, leaves the list
					// unchanged and does not throw. A handler added twice needs two removals,
					// because each removal drops only the last matching occurrence.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// The constructor subscribes this relay to the wrapped cache. It passes the same
		/// event-args object on to the wrapper's subscribers. The null-conditional invoke makes it
		/// a no-op when nothing is attached to the wrapper. Unlike the other members, this path
		/// writes no log entries.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}

		/// <inheritdoc/>
		internal CallLoggerForConcurrentSheetStampChecksDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			// Both checks run before any cast. Without them, casting a null __value would simply
			// yield null fields that fail only on first use.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			
			_logger = logger;
			// Each cast throws InvalidCastException if __value lacks that interface, so the
			// wrapped object must implement all six.
			__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>)__value;
			__item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>)__value;
			__item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>)__value;
			__item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			
			// Through this subscription, the wrapped cache holds a delegate to the wrapper, which
			// keeps the wrapper reachable for as long as that subscriber list is. It is also why
			// handlers added through the wrapper fire at all.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}		
		
		/// <inheritdoc/>
		Eldeza.ModelsRepository.DataCache.IDataCacheEntry? Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			// The generic overload below logs the same name, so the two GetCacheEntryOrNull
			// overloads cannot be told apart in the log. This explicit implementation is reached
			// only through an IConcurrentDataCache reference. It returns the non-generic entry
			// type via __item0.
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.GetCacheEntryOrNull";

			var sb = new System.Text.StringBuilder();
			// InstanceId is written through its own ToString.
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// This success entry is written inside the try block. If the logger itself throws
				// here, the catch logs that exception as a Warning and rethrows it, as it would a
				// failure of the wrapped call. A null entry appears as a null ReturnValue.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.GetCacheEntryOrNull";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Callers holding the wrapper or the generic interface reach this overload. It
				// forwards through __item1 and returns the typed entry, or null when the wrapped
				// cache returns null.
				var result = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.ContainsDataEntry";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwards through the base interface reference. The logged ReturnValue is the
				// plain true or false from the wrapped cache.
				var result = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.EnsureCacheEntryCreated";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The wrapped method returns nothing, so the success entry records only the
				// elapsed time.
				__item3.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.PushData";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
			// dataCache is formatted through its ToString. If SheetStampChecksData does not
			// override it, the log shows only the type name, not the checks it carries.
			sb.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData {nameof(dataCache)} = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwards through the internal interface. The returned entry is logged and passed
				// back unchanged.
				var result = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> entry, Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.UpdateData";

			var sb = new System.Text.StringBuilder();
			// The entry is formatted through its own ToString, like every other argument here.
			sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> {nameof(entry)} = {entry} ");
			sb.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData {nameof(dataCache)} = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> entry)
		{
			// This overload and the one below log the same name. Only the argument text tells them
			// apart: an entry object here, an InstanceId there.
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.ClearData";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> {nameof(entry)} = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.ClearData";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Clears by id through the internal interface. The success entry records only the
				// elapsed time.
				__item3.ClearData(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>> handler, TCallContext callContext)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.ForeachDataBasedOn";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
			sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData>> {nameof(handler)} = {handler} ");
			// typeof(TCallContext) prints the closed type, for example System.Int32 when
			// TCallContext is int. The log therefore records which generic instantiation ran. A
			// null callContext renders as an empty string.
			sb.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The handler runs inside the wrapped call. Exceptions thrown by the handler
				// surface here, are logged as a Warning under ForeachDataBasedOn, and are
				// rethrown. The elapsed time includes every handler invocation.
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		
		/// <inheritdoc/>
		public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetStampChecksData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.GetOrAddDataCacheEntry";

			var sb = new System.Text.StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwards through the creation interface and logs whichever entry the wrapped
				// cache returns.
				var result = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <inheritdoc/>
		public System.Type DataId
		{
			get
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampChecksDataCache.get_DataId";

				var sb = new System.Text.StringBuilder();
				// The getter has no arguments, so the builder stays empty and Arguments is logged
				// as an empty string. Every read of DataId writes two Debug entries on success.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				var stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Forwards through the base interface reference. The Type value is logged
					// through its ToString, which gives its full name.
					var result = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}		
	}
}
