/*
 * Wraps a concurrent cache of bound product instance data so that each call made through it is
 * logged and timed, then forwarded to the same wrapped object. The constructor casts one supplied
 * object to six interface views held in the fields, and each member calls through the view that
 * declares the member it implements. Every forwarding member follows one pattern: a Debug line
 * with the argument text on entry, a Stopwatch around only the inner call, then either a Debug
 * line with the elapsed milliseconds or a Warning and a rethrow on failure. The
 * DataCacheEntryRequested event is relayed: the constructor subscribes once to the wrapped
 * object's event and re-raises it to handlers added on this wrapper.
 */
#pragma warning disable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	using Prisarix.Common.Logging;
	using System;
	using System.Diagnostics;
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call
	/// lands in the wrapped object rather than in the logging code.
	/// </summary>
	[Eldeza.Interceptors.InterceptorProxyClassAttribute]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal sealed class CallLoggerForConcurrentBoundProductInstanceTransformationDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>
	{
		/// <summary>
		/// These fields all reference the one object passed to the constructor, each typed as a
		/// different interface so that explicit and overlapping members can be reached
		/// unambiguously.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Holds only the handlers added through this wrapper; it is a separate invocation list
		/// from the wrapped object's own event, which is why the relay method is needed.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Adding or removing a handler here changes only the local event above, never the wrapped
		/// object's subscription list.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>.DataCacheEntryRequested
		{
			add
			{
				// The logged name is fixed text and names the wrapped cache's member, so renaming
				// a method will not update what appears in the log.
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.add_DataCacheEntryRequested";
				var __builder = new System.Text.StringBuilder();
				// Interpolating a delegate calls its ToString, which gives the delegate's type
				// name rather than the method it points to.
				__builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
				// The stopwatch starts after the argument text is built and logged, so the
				// reported time covers only the event combine.
				var __stopwatch = Stopwatch.StartNew();
				try
				{
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (System.Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
					// A bare throw keeps the original stack trace; on this path the stopwatch is
					// never stopped and no elapsed time is logged.
					throw;
				}
			}

			remove
			{
				// Same pattern as the add accessor, with the handler removed from the local event
				// instead.
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.remove_DataCacheEntryRequested";
				var __builder = new System.Text.StringBuilder();
				__builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
				var __stopwatch = Stopwatch.StartNew();
				try
				{
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
				}
				catch (System.Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Re-raises the wrapped object's event to this wrapper's subscribers with the same event
		/// args; the null-conditional invoke reads the field once, and when nothing is subscribed
		/// the args are simply dropped.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// The object parameter lets one instance be checked against all six interfaces; each cast
		/// throws InvalidCastException if the object lacks that interface, so construction fails
		/// before the wrapper can be used.
		/// </summary>
		internal CallLoggerForConcurrentBoundProductInstanceTransformationDataCache( object __value, Prisarix.Common.Logging.ILogger logger)
		{
			// Both arguments go through the guard checks before the logger is stored or any cast
			// is attempted.
			Guard.ThrowIf.Argument.IsNull (__value, "__value");
			Guard.ThrowIf.Argument.IsNull (logger, "logger");
			_logger = logger;
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			// Must follow the assignment of __item3; from here the wrapped object holds a delegate
			// to this wrapper, so each time it raises DataCacheEntryRequested the args reach this
			// wrapper's own subscribers.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}
		/// <summary>
		/// Explicit implementation of the non-generic interface, routed through __item0; it logs
		/// the same method name as the generic overload below, so log lines alone do not show which
		/// one was called.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.GetCacheEntryOrNull";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.GetCacheEntryOrNull(instanceId);
				__stopwatch.Stop();
				// The result is handed to the logger as a structured value rather than being
				// converted to text first.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Public generic overload, routed through __item1; callers holding the class or the
		/// generic interface reach this one.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.GetCacheEntryOrNull";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item1.GetCacheEntryOrNull(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Routed through __item2, the same base view that DataId reads from.
		/// </summary>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.ContainsDataEntry";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item2.ContainsDataEntry(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// No return value, so the success line reports only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.EnsureCacheEntryCreated";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Both arguments are appended in parameter order, each followed by a space, for example
		/// "InstanceId id = A IBoundProductInstanceData dataCache = B " on one log line.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData dataCache)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.PushData";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			__builder.Append($"Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				// The entry returned by the wrapped cache is passed back unchanged after being
				// logged.
				var __result = __item3.PushData(id, dataCache);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Forwards the entry and the new data to __item3 unchanged; as with the other void
		/// members, a failure is logged as a Warning before it propagates.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> entry, global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData dataCache)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.UpdateData";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> entry = {entry} ");
			__builder.Append($"Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// This overload and the one below both log the method name ClearData, so only the argument
		/// text (entry versus id) tells them apart in the log.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> entry)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.ClearData";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Clears by instance id through __item3.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.ClearData";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The handler and call context are passed through untouched; whatever the inner call does
		/// synchronously, including any handler calls it makes, falls inside the timed span, and an
		/// exception escaping it is logged here before rethrow.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>> handler, TCallContext callContext)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.ForeachDataBasedOn";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			__builder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>> handler = {handler} ");
			// The generic type is resolved at runtime with typeof, so for TCallContext = int with
			// value 5 the text reads "System.Int32 callContext = 5 ".
			__builder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// Routed through __item4, the creation view, and returns whatever entry that view
		/// produces.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.GetOrAddDataCacheEntry";
			var __builder = new System.Text.StringBuilder();
			__builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
			var __stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item4.GetOrAddDataCacheEntry(instanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
				throw;
			}
		}
		/// <summary>
		/// The getter is logged like a method under the name get_DataId, so every read of this
		/// property writes two Debug lines.
		/// </summary>
		public System.Type DataId
		{
			get
			{
				var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBoundProductInstanceTransformationDataCache.get_DataId";
				var __builder = new System.Text.StringBuilder();
				// No arguments are appended, so the builder stays empty and the Arguments
				// placeholder carries no argument text.
				_logger.Debug("{MethodName} is called {Arguments}", __methodName,  __builder.ToString());
				var __stopwatch = Stopwatch.StartNew();
				try
				{
					var __result = __item2.DataId;
					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
					return __result;
				}
				catch (System.Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
					throw;
				}
			}
		}
	}
}
