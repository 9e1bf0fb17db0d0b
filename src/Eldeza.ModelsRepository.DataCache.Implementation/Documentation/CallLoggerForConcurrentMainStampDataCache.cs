/*
 * Wraps one main-stamp data cache object and logs each member called through it, while the wrapped
 * object does the real work. The constructor casts the object to each cache interface this class
 * exposes and keeps one field per interface. Each member then forwards to the field whose
 * interface declares it. Each public or interface member follows the same steps: log the call and
 * its arguments at Debug, time the inner call with a stopwatch, then either log the result and
 * elapsed milliseconds at Debug or log the exception as a Warning and rethrow it. The
 * entry-requested event is relayed from the wrapped cache to the handlers attached to this
 * wrapper.
 */
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
	/// <summary>
	/// Sealed and internal, so only code in this assembly can create it, through the internal
	/// constructor. The DebuggerStepThrough attribute makes the debugger step over these forwarding
	/// bodies instead of stopping in them.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentMainStampDataCache : IConcurrentDataCacheInternal<IStampData<IMainStamp>>, IConcurrentDataCacheWithCreation<IStampData<IMainStamp>>, IConcurrentDataCache<IStampData<IMainStamp>>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
	{
		/// <summary>
		/// All six fields reference the one object passed to the constructor, each typed as a
		/// different interface so that calls reach that interface's implementation. They are
		/// assigned once, in the constructor.
		/// </summary>
		private readonly IConcurrentDataCache __item0;
		private readonly IConcurrentDataCache<IStampData<IMainStamp>> __item1;
		private readonly IConcurrentDataCacheBase __item2;
		private readonly IConcurrentDataCacheInternal<IStampData<IMainStamp>> __item3;
		private readonly IConcurrentDataCacheWithCreation<IStampData<IMainStamp>> __item4;
		private readonly IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Receives both the Debug and the Warning entries. It cannot be null after construction,
		/// because the constructor guards it.
		/// </summary>
		private readonly ILogger _logger;
		/// <summary>
		/// Adding or removing a handler here changes only this wrapper's private event, not the
		/// wrapped cache's event. Handlers still receive the wrapped cache's events because the
		/// constructor subscribed a relay to them once. Both accessors log and time the change in
		/// the same way as the other members.
		/// </summary>
		event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IStampData<IMainStamp>>.DataCacheEntryRequested
		{
			add
			{
				// The logged method name is this fixed string rather than one read by reflection,
				// so renaming the member does not change the log text.
				string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.add_DataCacheEntryRequested";
				StringBuilder methodArguments = new StringBuilder();
				// The value is interpolated through its ToString, so a delegate shows as its type
				// name. A null value yields empty text after the equals sign.
				methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				// Timing starts only after the call has been logged, so the elapsed time covers
				// the inner operation and not the argument formatting or logging.
				System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					// ElapsedMilliseconds counts whole milliseconds, so an operation that takes
					// 0.8 ms is logged as 0.
					_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception e)
				{
					_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
					// A bare throw rethrows the same exception with its original stack trace, so
					// callers see exactly what the wrapped code threw. No elapsed time is logged
					// on this path.
					throw;
				}
			}
			remove
			{
				string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.remove_DataCacheEntryRequested";
				StringBuilder methodArguments = new StringBuilder();
				methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves the event unchanged and
					// throws nothing.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception e)
				{
					_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}
		}
		/// <summary>
		/// Holds the handlers added through this wrapper. Only the relay method below raises it.
		/// </summary>
		private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Subscribed to the wrapped cache in the constructor. It passes the same event arguments
		/// object on to this wrapper's handlers and does nothing when none are attached. This relay
		/// is neither logged nor timed.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// The wrapped cache arrives as a plain object, so whether it implements the needed
		/// interfaces is checked only at run time, by the casts below.
		/// </summary>
		internal CallLoggerForConcurrentMainStampDataCache(object __value, ILogger logger)
		{
			// Both guards run before any field is set, so a null argument fails before any cast or
			// subscription happens.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			// Each cast throws InvalidCastException if the object lacks that interface, and the
			// wrapper is then never constructed. If all casts succeed, the same instance is stored
			// in six fields.
			__item0 = (IConcurrentDataCache)__value;
			__item1 = (IConcurrentDataCache<IStampData<IMainStamp>>)__value;
			__item2 = (IConcurrentDataCacheBase)__value;
			__item3 = (IConcurrentDataCacheInternal<IStampData<IMainStamp>>)__value;
			__item4 = (IConcurrentDataCacheWithCreation<IStampData<IMainStamp>>)__value;
			__item5 = (IConcurrentSimpleDataCache)__value;
			// From here on, the wrapped cache keeps a reference to this wrapper through the relay
			// handler for as long as the subscription stands.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}
		/// <summary>
		/// Explicit implementation for the non-generic interface, forwarded through the non-generic
		/// field. It logs the same method name as the generic overload below, so the log lines
		/// alone do not tell the two apart.
		/// </summary>
		IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.GetCacheEntryOrNull";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				IDataCacheEntry result = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// A null result is logged and returned like any other value.
				_logger.Debug<string, IDataCacheEntry, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Public overload used when the caller holds the wrapper as its class type or through the
		/// generic interface. It forwards through the generic field.
		/// </summary>
		public IDataCacheEntry<IStampData<IMainStamp>> GetCacheEntryOrNull(InstanceId instanceId)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.GetCacheEntryOrNull";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				IDataCacheEntry<IStampData<IMainStamp>> result = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug<string, IDataCacheEntry<IStampData<IMainStamp>>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Read-only property forwarded through the base-interface field. Each read is logged and
		/// timed, and the argument text is empty because a getter has no arguments.
		/// </summary>
		public System.Type DataId
		{
			get
			{
				string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.get_DataId";
				StringBuilder methodArguments = new StringBuilder();
				_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
				System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					Type result = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug<string, Type, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (Exception e)
				{
					_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}
		}
		/// <summary>
		/// Forwarded through the base-interface field. The boolean result appears in the return
		/// log.
		/// </summary>
		public bool ContainsDataEntry(InstanceId instanceId)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.ContainsDataEntry";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				bool result = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Forwarded through the internal-interface field. It has no result, so on success it logs
		/// only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(InstanceId id)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.EnsureCacheEntryCreated";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Both arguments are formatted into the call log before forwarding, so the data object's
		/// ToString runs on every push. The entry returned by the wrapped cache is logged and
		/// passed back unchanged.
		/// </summary>
		public IDataCacheEntry<IStampData<IMainStamp>> PushData(InstanceId id, IStampData<IMainStamp> dataCache)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.PushData";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IMainStamp> dataCache = {dataCache} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				IDataCacheEntry<IStampData<IMainStamp>> result = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug<string, IDataCacheEntry<IStampData<IMainStamp>>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Forwarded through the internal-interface field, with both arguments in the same order.
		/// Both are formatted into the call log first.
		/// </summary>
		public void UpdateData(IDataCacheEntry<IStampData<IMainStamp>> entry, IStampData<IMainStamp> dataCache)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.UpdateData";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IMainStamp>> entry = {entry} ");
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IMainStamp> dataCache = {dataCache} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// This overload clears by entry and the next one clears by id, yet both log the name
		/// ClearData. Only the argument text in the call log shows which one ran.
		/// </summary>
		public void ClearData(IDataCacheEntry<IStampData<IMainStamp>> entry)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.ClearData";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IMainStamp>> entry = {entry} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Forwarded through the internal-interface field. The id is formatted into the call log
		/// through its ToString.
		/// </summary>
		public void ClearData(InstanceId id)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.ClearData";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				stopwatch.Stop();
				_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// The handler and call context pass straight to the wrapped cache, so this wrapper does
		/// not wrap each handler invocation. One pair of log entries covers the whole iteration,
		/// and any exception that escapes the inner call is logged here as a Warning.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IStampData<IMainStamp>>> handler, TCallContext callContext)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.ForeachDataBasedOn";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			methodArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData<Eldeza.ModelsRepository.BasicData.Documentation.IMainStamp>>> handler = {handler} ");
			// The type text comes from typeof at run time, so for an int context the log reads
			// System.Int32 callContext = followed by the value.
			methodArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
		/// <summary>
		/// Forwarded through the creation-interface field, which no other member uses. The returned
		/// entry is logged and passed back as is.
		/// </summary>
		public IDataCacheEntry<IStampData<IMainStamp>> GetOrAddDataCacheEntry(InstanceId instanceId)
		{
			string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentMainStampDataCache.GetOrAddDataCacheEntry";
			StringBuilder methodArguments = new StringBuilder();
			methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				IDataCacheEntry<IStampData<IMainStamp>> result = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug<string, IDataCacheEntry<IStampData<IMainStamp>>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception e)
			{
				_logger.Warning<string, Exception>("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
	}
}
