/*
 * Wraps one object that implements several concurrent data-cache interfaces for multiline-leader
 * graphic data, and forwards every member to it while logging. Each member formats its arguments
 * into text, writes a debug entry, times the forwarded call with a Stopwatch, and then either logs
 * the return value and elapsed milliseconds or logs a warning with the exception and rethrows it.
 * The constructor casts the single wrapped object to six interface views, one per field, and each
 * forwarding member calls through the view that declares it. The DataCacheEntryRequested event is
 * relayed: the wrapper subscribes to the inner object's event and re-raises it to handlers
 * attached through the wrapper. Apart from that handler list the wrapper keeps no state, so
 * results and thread behaviour come from the wrapped object.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{

	/// <summary>
	/// The debugger does not stop inside these members when stepping, so stepping into a call moves
	/// past the logging code.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
	sealed class CallLoggerForConcurrentMultilineLeaderGraphicDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>
	{
		/// <summary>
		/// The fields __item0 through __item5 all refer to the same wrapped object, each cast once
		/// in the constructor, so no member repeats a cast at call time.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Receives the debug entries on entry and success and the warning entry on failure for
		/// every member, including the event accessors and the DataId getter.
		/// </summary>
		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Holds the handlers added through the wrapper's interface event; only the relay method
		/// below invokes it, so these handlers run only when the wrapped object raises its own
		/// event.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Implemented explicitly, so handlers can be attached only through an
		/// IConcurrentDataCacheInternal reference, and each add or remove is logged like a method
		/// call.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>.DataCacheEntryRequested
		{
			add
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.add_DataCacheEntryRequested";
				var methodArguments = new global::System.Text.StringBuilder();
				// Interpolating a delegate calls its ToString, which yields the delegate's type
				// name rather than the target method, and a null value renders as empty text after
				// "value = ".
				methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				// The arguments reach the logger as one preformatted string, and that string is
				// built before this call whatever the logger's level is.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// On a field-like event, += inside the class combines delegates with a
					// lock-free compare-and-swap loop, and adding null leaves the handler list
					// unchanged.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					// ElapsedMilliseconds is whole milliseconds, truncated, so a call that takes
					// 0.4 ms is logged as 0.
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception exception)
				{
					// The @ in the message template asks the logger to capture the exception as a
					// structured object rather than as plain text.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					// A bare throw rethrows the same exception with its original stack trace, so
					// callers see the failure exactly as if no wrapper were present.
					throw;
				}
			}
			remove
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.remove_DataCacheEntryRequested";
				var methodArguments = new global::System.Text.StringBuilder();
				methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added, or removing null, leaves the list
					// unchanged and does not throw.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Called by the wrapped object when it raises DataCacheEntryRequested; it passes the same
		/// event args on unchanged, and this relay writes nothing to the log.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			// The null-conditional invoke reads the handler field once, so a concurrent removal of
			// the last handler cannot cause a NullReferenceException; with no handlers the event
			// is dropped.
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}

		/// <summary>
		/// The wrapped object arrives as object, so nothing at compile time checks that it
		/// implements the interfaces; creation is limited to this assembly.
		/// </summary>
		internal CallLoggerForConcurrentMultilineLeaderGraphicDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// Both guards run before any cast, so a null object or logger fails with an argument
			// error instead of a cast or null-reference error.
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// Each explicit cast throws InvalidCastException if the object does not implement that
			// interface, so the object must implement all six interfaces for construction to
			// succeed.
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)(__value);
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>)(__value);
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)(__value);
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>)(__value);
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>)(__value);
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)(__value);
			// This subscription must come after the casts because it goes through __item3; from
			// then on the wrapped object holds a reference to this wrapper through its event.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}

		/// <summary>
		/// Explicit implementation of the non-generic interface; it logs under the same method name
		/// as the generic overload below, so the log text alone does not show which of the two was
		/// called.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.GetCacheEntryOrNull";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Whatever the wrapped cache returns, null included, is logged and passed back
				// unchanged.
				var returnValue = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The public generic overload calls through the generic interface view and returns the
		/// typed entry.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.GetCacheEntryOrNull";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var returnValue = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Answers through the base interface view, so it reports whatever the wrapped cache's base
		/// lookup reports for this id.
		/// </summary>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.ContainsDataEntry";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var returnValue = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The call returns nothing, so the success entry records only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.EnsureCacheEntryCreated";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Calls ToString on both the id and the data while building the argument text, so that
		/// formatting runs on every call, including calls where debug logging is off.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader> dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.PushData";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader> dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The entry returned by the wrapped cache is returned unchanged, so callers hold
				// the inner cache's entry and not a wrapped one.
				var returnValue = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The entry and the new data are both written into the argument text before the wrapped
		/// cache receives them.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> entry, global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader> dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.UpdateData";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> entry = {entry} ");
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader> dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Shares its logged method name with the id-based overload below; the argument text, which
		/// holds either an entry or an id, tells the two apart in the log.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> entry)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.ClearData";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Takes the instance id rather than an entry and passes it straight to the wrapped cache.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.ClearData";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The callback and its context go to the wrapped cache unchanged, and the elapsed time
		/// includes any handler work the wrapped cache performs during the call.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>> handler, TCallContext callContext)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.ForeachDataBasedOn";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			methodArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>>> handler = {handler} ");
			// The type is rendered at run time, so with TCallContext as int and a value of 5 the
			// text reads "System.Int32 callContext = 5 ".
			methodArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// If the wrapped cache lets an exception from the handler propagate, it is logged
				// here as a ForeachDataBasedOn warning and rethrown.
				__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Goes through the creation interface view, the only view that declares this member.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.IMultilineLeader>> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.GetOrAddDataCacheEntry";
			var methodArguments = new global::System.Text.StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The entry comes from the wrapped cache as is, and the debug entry writes it out
				// through its string form.
				var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Even this getter is logged and timed, so each read of DataId writes two debug entries on
		/// success.
		/// </summary>
		public global::System.Type DataId
		{
			get
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentMultilineLeaderGraphicDataCache.get_DataId";
				var methodArguments = new global::System.Text.StringBuilder();
				// The property has no arguments, so the StringBuilder stays empty and the "is
				// called" entry carries an empty argument string.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					var returnValue = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
					return returnValue;
				}
				catch (global::System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
	}
}
