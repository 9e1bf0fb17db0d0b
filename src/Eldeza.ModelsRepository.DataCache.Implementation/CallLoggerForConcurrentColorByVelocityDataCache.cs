/*
 * Wraps one cache object behind each cache interface it implements and logs every call made
 * through it. The constructor casts the single wrapped object to six interfaces and keeps each
 * view in its own field. Each member writes a Debug line with its arguments, times the call to the
 * matching view with a Stopwatch, and then writes a Debug line with the result and the elapsed
 * milliseconds. If the call throws, the member writes a Warning instead and rethrows. The
 * DataCacheEntryRequested event is not passed through: the proxy keeps its own subscriber list and
 * re-raises to it whatever the wrapped object raises.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// The debugger steps over these members, so stepping through a cache call does not stop inside
	/// the logging code.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentColorByVelocityDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IColorByVelocityData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IColorByVelocityData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IColorByVelocityData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// __item0 to __item5 all hold the same wrapped object, each typed as a different
        /// interface. Each member calls through the field whose interface declares it, so explicit
        /// interface implementations on the wrapped object are reached as well.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IColorByVelocityData> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IColorByVelocityData> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IColorByVelocityData> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds only handlers attached to the proxy itself. They are never added to the wrapped
        /// object, which reaches them only through the forwarding method below.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IColorByVelocityData>.DataCacheEntryRequested
		{
			add
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.add_DataCacheEntryRequested";
				var sb = new StringBuilder();
				// Interpolating a delegate calls its ToString, which yields the delegate's type
				// name, not the target method. A null value renders as empty text.
				sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				// Started after the call line is logged, so the logging cost is not counted in
				// ElapsedTime.
				var sw = Stopwatch.StartNew();
				try	
				{
					// For a field-like event, adding null changes nothing, and C# performs the
					// combine with a compare-exchange loop, so concurrent adds are not lost.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					sw.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
				}
				catch (Exception e)
				{
					// On failure no returns line is written and the stopwatch is simply abandoned.
					// A bare throw rethrows the same exception with its original stack trace.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}
			remove
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.remove_DataCacheEntryRequested";
				var sb = new StringBuilder();
				sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				var sw = Stopwatch.StartNew();
				try	
				{
					// Removing a handler that was never added is a no-op. If the same handler was
					// added twice, only its last occurrence is removed.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					sw.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
				}
				catch (Exception e)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}
		}
		/// <summary>
		/// Runs on whichever thread the wrapped object raises the event on. With no subscribers the
		/// null-conditional call drops the args without throwing. This path writes no log lines.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// The wrapped object arrives as object. Each explicit cast below throws
		/// InvalidCastException if the object lacks that interface, so the object must implement
		/// all six. Null is rejected by the guard before any cast runs.
		/// </summary>
		internal CallLoggerForConcurrentColorByVelocityDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			this._logger = logger;
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			// The wrapped object now holds a delegate to this proxy, so it keeps the proxy
			// reachable for as long as the wrapped object itself is reachable. Nothing in this
			// class detaches the handler.
			__item3.DataCacheEntryRequested += this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}
		/// <summary>
		/// Reached only through an IConcurrentDataCache reference and answered by __item0 with the
		/// non-generic entry type. It logs the same method name as the generic overload below, so
		/// the log lines alone do not show which overload ran.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.GetCacheEntryOrNull";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				var __result = __item0.GetCacheEntryOrNull(instanceId);
				sw.Stop();
				// ElapsedMilliseconds is a whole-number truncation, so a call lasting 0.9 ms logs
				// 0. A null result is passed to the logger as null.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// The public overload returns the typed entry through __item1. The non-generic signature
		/// can coexist with it only because that one is implemented explicitly.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.GetCacheEntryOrNull";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				var __result = __item1.GetCacheEntryOrNull(instanceId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Answered by the IConcurrentDataCacheBase view in __item2.
		/// </summary>
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.ContainsDataEntry";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				var __result = __item2.ContainsDataEntry(instanceId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Returns nothing, so the closing Debug line carries only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.EnsureCacheEntryCreated";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				__item3.EnsureCacheEntryCreated(id);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Both arguments are rendered through their ToString. The entry logged and returned is
		/// whatever the wrapped object's PushData gives back.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData dataCache)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.PushData";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			sb.Append($"Eldeza.ModelsRepository.DataCache.IColorByVelocityData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				var __result = __item3.PushData(id, dataCache);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// The entry argument is logged through its ToString, so what appears depends on the entry
		/// type's formatting.
		/// </summary>
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData> entry, global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData dataCache)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.UpdateData";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IColorByVelocityData> entry = {entry} ");
			sb.Append($"Eldeza.ModelsRepository.DataCache.IColorByVelocityData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				__item3.UpdateData(entry, dataCache);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Both ClearData overloads log the same method name. Only the argument text, entry =
		/// versus id =, shows which overload was called.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData> entry)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.ClearData";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IColorByVelocityData> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				__item3.ClearData(entry);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Clears by instance id rather than by entry object, through the same __item3 view.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.ClearData";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				__item3.ClearData(id);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// typeof(TCallContext) logs the closed type argument: with TCallContext = int and
		/// callContext = 5 the text reads "System.Int32 callContext = 5". If the wrapped object
		/// invokes the handler during the call, the handler's time counts toward ElapsedTime. Any
		/// exception the handler throws that escapes is logged as thrown by ForeachDataBasedOn.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext,global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData>> handler, TCallContext callContext)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.ForeachDataBasedOn";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IColorByVelocityData>> handler = {handler} ");
			sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// The only member answered through the IConcurrentDataCacheWithCreation view in __item4.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IColorByVelocityData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.GetOrAddDataCacheEntry";
			var sb = new StringBuilder();
			sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
			var sw = Stopwatch.StartNew();
			try	
			{
				var __result = __item4.GetOrAddDataCacheEntry(instanceId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// A property read is logged like a method call under get_DataId, so every read writes two
		/// Debug lines.
		/// </summary>
		public System.Type DataId
		{
			get
			{
				var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentColorByVelocityDataCache.get_DataId";
				// Nothing is appended because a getter takes no arguments, so the Arguments
				// placeholder receives the builder's empty content.
				var sb = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
				var sw = Stopwatch.StartNew();
				try	
				{
					var __result = __item2.DataId;
					sw.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, sw.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception e)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}
		}
    }
}
