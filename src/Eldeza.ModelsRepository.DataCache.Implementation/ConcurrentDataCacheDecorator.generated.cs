/*
 * Wraps one object that implements several TableViewContent data cache interfaces and forwards
 * every call to it, logging around each call. Before forwarding, a member writes a Debug entry
 * with its arguments; after a normal return it writes a Debug entry with the result, if any, and
 * the elapsed milliseconds; on an exception it writes a Warning and rethrows. The constructor
 * casts the single wrapped object to each interface and stores each cast in its own field, and
 * each member forwards through one of those fields. The DataCacheEntryRequested event is relayed:
 * the constructor subscribes to the wrapped object's event, and a private handler raises this
 * wrapper's own event to the wrapper's subscribers. The logger is the only other state, shared by
 * every member.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
#region Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping into a
	/// call goes on into the wrapped cache's code instead of stopping in the logging code.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClass]
	[System.Diagnostics.DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentTableViewContentDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.TableViewContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.TableViewContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.TableViewContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
	{
		/// <summary>
		/// These six fields all hold the same object passed to the constructor, each typed as a
		/// different interface, so each forwarded call can use the interface that exposes it
		/// without casting again.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.TableViewContent> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.TableViewContent> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.TableViewContent> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Every member writes through this one logger; it is checked for null in the constructor,
		/// so members never check it again.
		/// </summary>
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Backing store for this wrapper's own subscribers, kept apart from the wrapped cache's
		/// event; the private relay handler raises it, and the explicit add and remove accessors
		/// below change it.
		/// </summary>
		private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler ? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Explicit interface implementation, so callers reach this event only through an
		/// IConcurrentDataCacheInternal&lt;TableViewContent&gt; reference; subscribing here
		/// attaches to the wrapper, not directly to the wrapped cache.
		/// </summary>
		event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler ? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.TableViewContent>.DataCacheEntryRequested
		{
			add
			{
				// The logged method name uses the wrapped cache's type name rather than this
				// class's name, so log entries from the wrapper read as calls on that cache.
				const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.add_DataCacheEntryRequested";
				var args = new System.Text.StringBuilder();
				// The argument text is built and interpolated before the Debug call whatever the
				// log level, so the value's ToString runs on every subscription; for a delegate
				// that is normally its type name.
				args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
				// The stopwatch starts after the "is called" entry, so the measured time covers
				// only the forwarded step and not the entry logging.
				var timestamp = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					// Stopping before the return entry keeps the cost of that entry out of the
					// reported milliseconds.
					timestamp.Stop();
					Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
				}
				catch (System.Exception exception)
				{
					// The exception goes in as a structured argument; the bare throw that follows
					// rethrows the same exception with its original stack trace, so callers see
					// the inner failure unchanged.
					Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
					throw;
				}
			}
			remove
			{
				const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.remove_DataCacheEntryRequested";
				var args = new System.Text.StringBuilder();
				args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
				var timestamp = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves the event unchanged, as with
					// any C# delegate removal.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					timestamp.Stop();
					Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
				}
				catch (System.Exception exception)
				{
					Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
					throw;
				}
			}
		}
		/// <summary>
		/// Relay target subscribed to the wrapped cache's event in the constructor: each raise
		/// there is passed with the same event arguments to this wrapper's subscribers. The
		/// null-conditional call does nothing when the wrapper has no subscribers, and it reads the
		/// delegate once, so a concurrent removal cannot empty it between the check and the call.
		/// Relayed raises are not logged.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// Takes the wrapped cache as a plain object and casts it to six interfaces; if it lacks
		/// any one of them, the cast throws InvalidCastException after the null checks have passed,
		/// and no wrapper is created.
		/// </summary>
		internal CallLoggerForConcurrentTableViewContentDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			// Both checks run before any field is set or any cast is tried, so a null argument
			// fails with an argument error rather than a cast or null-reference error.
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			__item0 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value);
			__item1 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.TableViewContent>)__value);
			__item2 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value);
			__item3 = ((global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.TableViewContent>)__value);
			__item4 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.TableViewContent>)__value);
			__item5 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value);
			// This subscription gives the wrapped cache a reference to this wrapper, so the
			// wrapper stays reachable for as long as the wrapped cache holds its event; nothing in
			// this class removes the subscription.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}
		/// <summary>
		/// Non-generic overload, reachable only through an IConcurrentDataCache reference; it
		/// forwards through __item0 and returns the non-generic entry type. It logs the same method
		/// name as the public generic overload below, so log entries do not tell the two apart.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.GetCacheEntryOrNull";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item0.GetCacheEntryOrNull(instanceId);
				timestamp.Stop();
				// The returned entry goes into the log as is, so what appears depends on how the
				// entry and the logger format it.
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Public generic overload that callers get on a direct reference to this class; it
		/// forwards through __item1 and returns the entry typed for TableViewContent.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.GetCacheEntryOrNull";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item1.GetCacheEntryOrNull(instanceId);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards through the IConcurrentDataCacheBase view and logs the boolean answer with the
		/// time taken.
		/// </summary>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.ContainsDataEntry";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item2.ContainsDataEntry(instanceId);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Void forward through the internal interface view, so its return entry carries only the
		/// elapsed time and no value.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.EnsureCacheEntryCreated";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Both arguments are turned into text for the Debug entry on every call, whatever the log
		/// level, so the content's ToString cost is paid even when Debug entries are discarded.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, TableViewContent dataCache)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.PushData";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			args.Append($"Eldeza.ModelsRepository.DataCache.TableViewContent dataCache = {dataCache} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The entry returned by the wrapped cache is passed back unchanged after being
				// logged.
				var result = __item3.PushData(id, dataCache);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Void forward; the entry and content are logged by their ToString text before being
		/// passed on unchanged.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent> entry, TableViewContent dataCache)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.UpdateData";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent> entry = {entry} ");
			args.Append($"Eldeza.ModelsRepository.DataCache.TableViewContent dataCache = {dataCache} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// One of two ClearData overloads with the same logged method name; the argument text, an
		/// entry here and an InstanceId in the next one, is what tells them apart in the log.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent> entry)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.ClearData";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent> entry = {entry} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Overload that clears by identifier instead of by entry object, forwarded through the
		/// same internal interface view.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.ClearData";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// The handler and call context are passed through unchanged, so any handler calls the
		/// wrapped cache makes happen inside the timed section and add to the logged milliseconds.
		/// If the wrapped cache lets a handler exception escape, it is logged here as a Warning and
		/// rethrown.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent>> handler, TCallContext callContext)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.ForeachDataBasedOn";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>> handler = {handler} ");
			// The context's type is only known at run time, so typeof(TCallContext) writes its
			// actual type name in place of a fixed label; for example, a call with an int context
			// logs "System.Int32 callContext = 5".
			args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodIdentityName, timestamp.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards through the IConcurrentDataCacheWithCreation view; the entry is logged, then
		/// returned as the wrapped cache produced it.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TableViewContent> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.GetOrAddDataCacheEntry";
			var args = new System.Text.StringBuilder();
			args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
			var timestamp = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item4.GetOrAddDataCacheEntry(instanceId);
				timestamp.Stop();
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
				return result;
			}
			catch (System.Exception exception)
			{
				Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
				throw;
			}
		}
		/// <summary>
		/// The property getter is logged like a method under the name get_DataId, so every read of
		/// DataId writes two Debug entries.
		/// </summary>
		public System.Type DataId
		{
			get
			{
				const string methodIdentityName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewContentDataCache.get_DataId";
				var args = new System.Text.StringBuilder();
				// A property getter has no arguments, so the builder stays empty and the "is
				// called" entry has no argument text.
				Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodIdentityName, args.ToString());
				var timestamp = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Read through the IConcurrentDataCacheBase view, the same view that
					// ContainsDataEntry uses.
					var result = __item2.DataId;
					timestamp.Stop();
					Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodIdentityName, result, timestamp.ElapsedMilliseconds);
					return result;
				}
				catch (System.Exception exception)
				{
					Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodIdentityName, exception);
					throw;
				}
			}
		}
	}
#endregion
}
