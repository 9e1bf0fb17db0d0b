/*
 * Wraps one cache object that holds current system data so that every call made through its cache
 * interfaces is logged. Each wrapper writes the method name and rendered arguments at Debug level,
 * times the delegated call with a Stopwatch, then logs the result and elapsed milliseconds, or
 * logs any exception as a Warning and rethrows it unchanged. The constructor casts the same object
 * to several interfaces, and each wrapper forwards through the field typed as the interface that
 * declares the member. The wrapper also relays the inner object's DataCacheEntryRequested event:
 * it subscribes to the inner event once at construction and re-raises it to handlers registered on
 * the wrapper itself.
 */
using global::System;
using global::System.Diagnostics;
using global::System.Text;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// This is the logging class by IConcurrentDataCacheInternal`1&lt;Eldeza.ModelsRepository.DataCache.ICurrentSystemData>
	/// It performs logging for methods invocations before and after the main job execution.
	/// All public methods and also the add event implementation methods are wrapped by corresponding logging methods.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough()]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
	internal sealed class CallLoggerForConcurrentCurrentSystemDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>
	{
		/// <summary>
		/// All six __item fields reference the same wrapped object, each typed as a different
		/// interface; calling through an interface-typed reference reaches the inner object's
		/// explicit implementation of that member, which a call on the class type would not.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

		/// <summary>
		/// Serves the public generic GetCacheEntryOrNull, while the non-generic overload goes
		/// through __item0.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> __item1;

		/// <summary>
		/// Serves ContainsDataEntry and the DataId getter.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

		/// <summary>
		/// Source of the relayed DataCacheEntryRequested event and target of
		/// EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
		/// ForeachDataBasedOn.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> __item3;

		/// <summary>
		/// Serves GetOrAddDataCacheEntry.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> __item4;

		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Backing event for handlers registered on this wrapper; it is separate from the inner
		/// object's event, to which only the constructor subscribes.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>.DataCacheEntryRequested
		{
			add
			{
				// A handler added here is stored on the wrapper's own backing event, not on the
				// inner object, so it runs only when the relay method forwards an inner event.
				var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.add_DataCacheEntryRequested";

				var arg = new StringBuilder();
				// The delegate is interpolated with its default ToString, which gives its type
				// name rather than its target method; a null value renders as empty text.
				arg.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
				// The stopwatch starts after the "is called" line is written, so the logged time
				// covers only the delegated work.
				var stopwatch = Stopwatch.StartNew();
				try
				{

					// Adding null leaves the handler list unchanged, yet the call is still logged
					// as a normal return.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					// The elapsed time is not logged on failure, and throw; rethrows the same
					// exception with its original stack trace.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
				
			}

			remove
			{
				var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.remove_DataCacheEntryRequested";

				var arg = new StringBuilder();
				arg.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{

					// Removing null or a handler that was never added leaves the list unchanged
					// and still logs a normal return.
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
		/// Notification method
		/// </summary>
		/// <param name="eventArgs"></param>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			// Copying the delegate to a local before the null check means a handler removed on
			// another thread cannot make the field null between the check and Invoke; delegates
			// are immutable, so the local keeps the list as it was. The event args are passed on
			// unchanged and are not logged.
			var eventHandler = Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
			eventHandler?.Invoke(eventArgs);
		}

		/// <summary>
		/// Creates new instance of ConcurrentCurrentSystemDataCache
		/// </summary>
		/// <param name="__value">initial value of the __item field</param>
		/// <param name="logger"></param>
		internal CallLoggerForConcurrentCurrentSystemDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// Both arguments are checked for null before anything is stored or cast.
			global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			// Each cast is a direct cast from object, so an object missing any of the six
			// interfaces throws InvalidCastException here, before the event subscription at the
			// end; the single instance must implement all of them.
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;

			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>)__value;

			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;

			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>)__value;

			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>)__value;

			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

			// Subscribing last attaches the relay only after every cast has succeeded; from then
			// on the inner object's event holds a delegate to this wrapper, keeping the wrapper
			// reachable as long as the inner object keeps that handler.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}

		#region Methods wrapped by logging

		/// <summary>
		/// Wrapper based on the method `IDataCacheEntry GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)`
		/// </summary>
		/// <param name="instanceId"></param>
		/// <returns></returns>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			// The explicit non-generic GetCacheEntryOrNull and the public generic one log the same
			// method name, so log lines alone do not show which interface was used; this one
			// forwards through __item0 and returns the non-generic entry.
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.GetCacheEntryOrNull";

			var arg = new StringBuilder();
			// Argument values are rendered through interpolation before the try block, so an
			// exception thrown by an argument's ToString escapes without the Warning line and
			// without reaching the inner object.
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the method `IDataCacheEntry&lt;T> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)`
		/// </summary>
		/// <param name="instanceId"></param>
		/// <returns></returns>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.GetCacheEntryOrNull";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the method `bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)`
		/// </summary>
		/// <param name="instanceId"></param>
		/// <returns></returns>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.ContainsDataEntry";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The result is a bool, so the "returns" line shows True or False for the given
				// instanceId.
				var returnValue = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the method `void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)`
		/// </summary>
		/// <param name="id"></param>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.EnsureCacheEntryCreated";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{

				// Void wrappers log "returns" with only the elapsed time, as there is no
				// ReturnValue placeholder.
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

		/// <summary>
		/// Wrapper based on the method `IDataCacheEntry&lt;T> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, T dataCache)`
		/// </summary>
		/// <param name="id"></param>
		/// <param name="dataCache"></param>
		/// <returns></returns>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData dataCache)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.PushData";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			// Each argument adds a "type name = value " segment ending in a space, so for an id
			// that renders as 42 and a null dataCache the Arguments text ends with "id = 42
			// Eldeza.ModelsRepository.DataCache.ICurrentSystemData dataCache =  ", with null
			// becoming empty text.
			arg.Append($"Eldeza.ModelsRepository.DataCache.ICurrentSystemData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the method `void UpdateData(IDataCacheEntry&lt;T> entry, T dataCache)`
		/// </summary>
		/// <param name="entry"></param>
		/// <param name="dataCache"></param>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> entry, global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData dataCache)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.UpdateData";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ICurrentSystemData> entry = {entry} ");
			arg.Append($"Eldeza.ModelsRepository.DataCache.ICurrentSystemData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{

				// The entry and the new data are passed to the inner object unchanged; the wrapper
				// does not check whether the entry belongs to this cache.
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

		/// <summary>
		/// Wrapper based on the method `void ClearData(IDataCacheEntry&lt;T> entry)`
		/// </summary>
		/// <param name="entry"></param>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> entry)
		{
			// Both ClearData overloads log the same method name; only the argument text, which
			// names either entry or id, tells them apart.
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.ClearData";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ICurrentSystemData> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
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
		/// Wrapper based on the method `void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)`
		/// </summary>
		/// <param name="id"></param>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.ClearData";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{

				// This overload takes an id, not an entry, and forwards through the same __item3
				// reference as the entry overload.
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

		/// <summary>
		/// Wrapper based on the method `void ForeachDataBasedOn(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action&lt;TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry&lt;T>> handler, TCallContext callContext)`
		/// </summary>
		/// <param name="instanceId"></param>
		/// <param name="handler"></param>
		/// <param name="callContext"></param>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData>> handler, TCallContext callContext)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.ForeachDataBasedOn";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			arg.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ICurrentSystemData>> handler = {handler} ");
			// typeof(TCallContext) renders the closed type, so for TCallContext int and
			// callContext 5 the segment reads "System.Int32 callContext = 5 ", while the handler
			// segment keeps the literal text TCallContext.
			arg.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{

				// The "returns" line is written only after the inner call completes, so the
				// elapsed time includes whatever the inner object does with the handler before
				// returning.
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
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
		/// Wrapper based on the method `IDataCacheEntry&lt;T> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)`
		/// </summary>
		/// <param name="instanceId"></param>
		/// <returns></returns>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ICurrentSystemData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.GetOrAddDataCacheEntry";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Forwards through __item4, the only field typed with the creating interface.
				var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the property `System.Type DataId`
		/// </summary>
		public System.Type DataId
		{
			get
			{
				var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCurrentSystemDataCache.get_DataId";

				var arg = new StringBuilder();
				// A property read has no arguments, so the builder stays empty and the Arguments
				// placeholder receives empty text; every read of DataId is logged and timed like a
				// method call.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
					var returnValue = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
					return returnValue;
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
		}

		#endregion Methods wrapped by logging
	}
}
