/*
 * Wraps one cache object for ProductOldBuildingsAndLevelsData and logs each member this class
 * exposes, passing every call on to the wrapped object unchanged. The constructor casts that
 * single object to six interface views, and each member forwards to whichever view declares it.
 * Every forwarding member follows the same pattern. It logs a Debug line with the formatted
 * arguments, times only the inner call with a Stopwatch, and then either logs the return value and
 * elapsed milliseconds, or logs a Warning and rethrows. The DataCacheEntryRequested event is
 * relayed: the constructor hooks the inner object's event once, and handlers added through the
 * proxy are kept in the proxy's own private event field.
 */
using System;
using System.Text;
using System.Diagnostics;
using global::Guard;
using global::Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// DebuggerStepThrough lets the debugger step through these wrapper bodies rather than stopping
	/// inside them.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThroughAttribute]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentProductOldBuildingsAndLevelsDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>
	{
		/// <summary>
		/// All six fields hold the same object passed to the constructor, each typed as a different
		/// interface; which field a member uses only selects the interface that declares the
		/// forwarded member.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Holds the handlers subscribed through this proxy; they are only ever stored here and
		/// never added to the wrapped object, which sees just the single forwarding handler
		/// registered in the constructor.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Explicit implementation, so the event is reachable only through an
		/// IConcurrentDataCacheInternal reference; add and remove are logged and timed like the
		/// other members.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>.DataCacheEntryRequested {
			add {
				// The logged name is ConcurrentProductOldBuildingsAndLevelsDataCache rather than
				// this proxy class, so log lines read as calls on that class.
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.add_DataCacheEntryRequested";
				var arguments = new StringBuilder();
				// Interpolating a delegate gives its ToString text, which for a delegate is its
				// type name, not the target method; a null value prints as empty text.
				arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				// The stopwatch starts after the entry log, so ElapsedTime covers only the change
				// to the handler list.
				var stopwatch = Stopwatch.StartNew();
				try {
					// Adding a null handler leaves the list unchanged without throwing.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
					return;
				}
				catch(Exception @__exception) {
					// Only the failure path logs at Warning; the elapsed time is not reported for
					// a failed call.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
					// A bare throw rethrows the original exception with its stack trace intact, so
					// callers see the inner failure unchanged.
					throw;
				}
			}
			remove {
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.remove_DataCacheEntryRequested";
				var arguments = new StringBuilder();
				arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var stopwatch = Stopwatch.StartNew();
				try {
					// Removal looks up the handler in the proxy's private field, so it only takes
					// effect for a delegate equal to one added through this proxy; removing one
					// that is not present changes nothing and does not throw.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
					return;
				}
				catch(Exception @__exception) {
					_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
					throw;
				}
			}
		}
		/// <summary>
		/// Forwarding handler that the constructor attaches to the wrapped object's event: whatever
		/// the inner cache raises is raised again to the handlers subscribed on this proxy, with
		/// the same event arguments.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			// With no handlers subscribed through the proxy, the field is null and the event is
			// dropped without error; the null-conditional reads the field once, so a concurrent
			// unsubscribe cannot null it between the check and the call.
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// Takes the cache as object because one instance must satisfy all six interfaces; a value
		/// that lacks any of them makes a cast below throw InvalidCastException, and the proxy is
		/// not created.
		/// </summary>
		internal CallLoggerForConcurrentProductOldBuildingsAndLevelsDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// Null checks run before the casts, so a null cache is reported by Guard rather than
			// as a NullReferenceException at the event subscription below.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			// Needs __item3 assigned first. From here on, the wrapped object holds a delegate that
			// refers to this proxy, so the proxy stays reachable for as long as the wrapped
			// object's event keeps that delegate.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}
		/// <summary>
		/// Explicit implementation of the non-generic member, returning an untyped IDataCacheEntry
		/// from __item0; it logs the same method name as the generic overload below, so log lines
		/// from the two cannot be told apart.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.GetCacheEntryOrNull";
			// The argument text is built before the try block, so if an argument's ToString
			// throws, the exception reaches the caller without the Warning log.
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				var __returnValue = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// A null result is passed to the logger like any other value and then returned
				// unchanged.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Public generic overload; __item1 is the same object as __item0, so both overloads reach
		/// the same cache.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.GetCacheEntryOrNull";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				var __returnValue = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Reads through the IConcurrentDataCacheBase view; the bool result is logged and then
		/// returned.
		/// </summary>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.ContainsDataEntry";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				var __returnValue = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Void forward to the internal view, so on success only the elapsed time is logged.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.EnsureCacheEntryCreated";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				__item3.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Both the id and the data are formatted into the Debug line, so ToString on
		/// ProductOldBuildingsAndLevelsData runs on every call; the entry the wrapped cache returns
		/// is logged and handed back unchanged.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData dataCache)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.PushData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				var __returnValue = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// The caller's entry object is passed straight through; nothing here checks that it
		/// belongs to this cache.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> entry, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData dataCache)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.UpdateData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> entry = {entry} ");
			arguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				__item3.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// This overload and the InstanceId overload below log the same method name, so only the
		/// argument text, "entry =" or "id =", shows which one ran.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> entry)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.ClearData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				__item3.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Clears by id through __item3, in the same way as the entry overload above.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.ClearData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				__item3.ClearData(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// The handler and callContext reach the wrapped cache unchanged; if it runs the handler
		/// before returning, that time is included in the logged ElapsedTime, and an exception
		/// escaping from the handler is logged here as a Warning.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>> handler, TCallContext callContext)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.ForeachDataBasedOn";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>> handler = {handler} ");
			// typeof(TCallContext) prints the type argument of this call, so the log names the
			// actual context type, for example System.String for a string context.
			arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				((global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData>)__item3).ForeachDataBasedOn(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Uses the IConcurrentDataCacheWithCreation view; the log shows only the returned entry,
		/// not whether it was found or newly added.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductOldBuildingsAndLevelsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.GetOrAddDataCacheEntry";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
		/// <summary>
		/// Getter wrapped the same way; with no arguments the StringBuilder stays empty, and the
		/// Debug line logs an empty Arguments value.
		/// </summary>
		public System.Type DataId
		{
			get {
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOldBuildingsAndLevelsDataCache.get_DataId";
				var arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var stopwatch = Stopwatch.StartNew();
				try {
					// Read from the IConcurrentDataCacheBase view, so each read of DataId writes
					// two Debug lines.
					var __returnValue = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
					return __returnValue;
				}
				catch(Exception @__exception) {
					_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
					throw;
				}
			}
		}
	}
}
