/*
 * Wraps one cache object, which must implement all six cache interfaces, so that every call made
 * through any of those interfaces is logged and timed. Each member follows the same pattern. It
 * logs its name and argument text at debug level and starts a stopwatch, then calls the matching
 * member on the wrapped object. On success it logs the elapsed milliseconds, plus the return value
 * when there is one. On an exception it logs a warning with the exception and rethrows it. The
 * DataCacheEntryRequested event is relayed: the wrapped cache's event feeds this wrapper's own
 * private event, which holds the wrapper's subscribers.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these members, so stepping goes straight
	/// into the wrapped cache's code. The class adds no cache behaviour of its own; every result
	/// comes from the wrapped object.
	/// </summary>
	[DebuggerStepThrough, InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProjectOutdatedLinearVolumeDataCache : IConcurrentDataCacheInternal<ProjectOutdatedLinearVolumeData>, IConcurrentDataCacheWithCreation<ProjectOutdatedLinearVolumeData>, IConcurrentDataCache<ProjectOutdatedLinearVolumeData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
	{
		/// <summary>
		/// The six interface fields all refer to the same object, cast once in the constructor.
		/// Each member calls through the field of the interface that declares it, so changing a
		/// field's type changes which implementation is reached.
		/// </summary>
		private readonly IConcurrentDataCache __item0;
		private readonly IConcurrentDataCache<ProjectOutdatedLinearVolumeData> __item1;
		private readonly IConcurrentDataCacheBase __item2;
		private readonly IConcurrentDataCacheInternal<ProjectOutdatedLinearVolumeData> __item3;
		private readonly IConcurrentDataCacheWithCreation<ProjectOutdatedLinearVolumeData> __item4;
		private readonly IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Entry and successful return are logged at debug level; failures are logged at warning
		/// level.
		/// </summary>
		private readonly ILogger _logger;
		/// <summary>
		/// Holds the subscribers added to this wrapper. It is separate from the wrapped cache's own
		/// event, which only ever sees the forwarding handler below.
		/// </summary>
		private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Explicit implementation, reachable only through an IConcurrentDataCacheInternal
		/// reference. Adding or removing a handler changes only the private event above, never the
		/// wrapped cache's subscriber list.
		/// </summary>
		event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProjectOutdatedLinearVolumeData>.DataCacheEntryRequested
		{
			add
			{
				var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.add_DataCacheEntryRequested";
				StringBuilder stringBuilder = new StringBuilder();
				// Interpolating a delegate gives its type name, and a null value interpolates as
				// empty text. The log therefore shows what kind of handler it is, not which method
				// it targets.
				stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
					// Combining a null delegate leaves the subscriber list unchanged, so adding
					// null is logged but has no effect.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					// On failure the stopwatch is never read, so no elapsed time is logged. The
					// bare throw keeps the original stack trace.
					_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
					throw;
				}
			}
			remove
			{
				var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.remove_DataCacheEntryRequested";
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves the list unchanged and does
					// not throw.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
					throw;
				}
			}
		}
		/// <summary>
		/// Relays each request raised by the wrapped cache to this wrapper's subscribers, passing
		/// the same event args object. The null-conditional call drops the event when nobody has
		/// subscribed to the wrapper.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		internal CallLoggerForConcurrentProjectOutdatedLinearVolumeDataCache(object __value, ILogger logger)
		{
			// Casting null to an interface succeeds, so without this guard a null object would
			// only fail later, at the first forwarded call.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			// Each cast throws InvalidCastException if the object lacks that interface, so
			// construction fails unless all six are implemented.
			__item0 = (IConcurrentDataCache)__value;
			__item1 = (IConcurrentDataCache<ProjectOutdatedLinearVolumeData>)__value;
			__item2 = (IConcurrentDataCacheBase)__value;
			__item3 = (IConcurrentDataCacheInternal<ProjectOutdatedLinearVolumeData>)__value;
			__item4 = (IConcurrentDataCacheWithCreation<ProjectOutdatedLinearVolumeData>)__value;
			__item5 = (IConcurrentSimpleDataCache)__value;
			// Subscribing last means every field is set before a relayed event can arrive.
			// Requests the wrapped cache raised before this line are not relayed.
			__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
		}
		/// <summary>
		/// Non-generic variant, reached only through an IConcurrentDataCache reference and served
		/// by __item0. It logs the same method name as the generic overload below, so the log lines
		/// do not show which one ran.
		/// </summary>
		IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.GetCacheEntryOrNull";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				IDataCacheEntry result = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// The result goes to the logger as a structured value rather than preformatted
				// text. A null result, meaning no entry, is passed on as null.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// Called directly on the class, or through
		/// IConcurrentDataCache&lt;ProjectOutdatedLinearVolumeData&gt;, and served by __item1.
		/// </summary>
		public IDataCacheEntry<ProjectOutdatedLinearVolumeData> GetCacheEntryOrNull(InstanceId instanceId)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.GetCacheEntryOrNull";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				IDataCacheEntry<ProjectOutdatedLinearVolumeData> result = __item1.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// Served by __item2, the IConcurrentDataCacheBase view of the wrapped object.
		/// </summary>
		public bool ContainsDataEntry(InstanceId instanceId)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.ContainsDataEntry";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				bool result = __item2.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// For methods without a result, the success line has no ReturnValue placeholder, only the
		/// elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(InstanceId id)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.EnsureCacheEntryCreated";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		public IDataCacheEntry<ProjectOutdatedLinearVolumeData> PushData(InstanceId id, ProjectOutdatedLinearVolumeData dataCache)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.PushData";
			StringBuilder stringBuilder = new StringBuilder();
			// Each argument is appended as its declared type, its name and its ToString text,
			// followed by one space. For example, an id whose text is 7 and data whose text is D
			// give "...InstanceId id = 7 ...ProjectOutdatedLinearVolumeData dataCache = D ".
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProjectOutdatedLinearVolumeData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				// The returned entry is whatever the wrapped cache produces; this wrapper neither
				// copies nor checks it.
				IDataCacheEntry<ProjectOutdatedLinearVolumeData> result = __item3.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		public void UpdateData(IDataCacheEntry<ProjectOutdatedLinearVolumeData> entry, ProjectOutdatedLinearVolumeData dataCache)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.UpdateData";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProjectOutdatedLinearVolumeData> entry = {entry} ");
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProjectOutdatedLinearVolumeData dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				// Entry and data are passed through unchanged, so any validation of them happens
				// in the wrapped cache.
				__item3.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// This overload and the InstanceId overload below log the same method name. Only the
		/// argument text, entry or id, tells them apart in the log.
		/// </summary>
		public void ClearData(IDataCacheEntry<ProjectOutdatedLinearVolumeData> entry)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.ClearData";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProjectOutdatedLinearVolumeData> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// Served by __item3, like the entry-based overload.
		/// </summary>
		public void ClearData(InstanceId id)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.ClearData";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.ClearData(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// The generic context is passed through without boxing on the call itself, though
		/// interpolating it into the argument text does call its ToString.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProjectOutdatedLinearVolumeData>> handler, TCallContext callContext)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.ForeachDataBasedOn";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProjectOutdatedLinearVolumeData>> handler = {handler} ");
			// typeof yields the closed type argument, so a call with an int context logs
			// "System.Int32 callContext = 5 " for context 5.
			stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				// If the wrapped cache invokes the handler before returning, the handler's run
				// time is included in the logged elapsed time. Any exception from the handler that
				// escapes is then logged as a failure of this method.
				__item3.ForeachDataBasedOn(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", @string, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		public IDataCacheEntry<ProjectOutdatedLinearVolumeData> GetOrAddDataCacheEntry(InstanceId instanceId)
		{
			var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.GetOrAddDataCacheEntry";
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				// Served by __item4, the IConcurrentDataCacheWithCreation view of the wrapped
				// object.
				IDataCacheEntry<ProjectOutdatedLinearVolumeData> result = __item4.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
				throw;
			}
		}
		/// <summary>
		/// Every read of this property is logged and timed like a method call, and the value is
		/// read again from __item2 each time.
		/// </summary>
		public Type DataId
		{
			get
			{
				var @string = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectOutdatedLinearVolumeDataCache.get_DataId";
				StringBuilder stringBuilder = new StringBuilder();
				// No arguments are appended, so the Arguments placeholder receives the empty
				// builder text.
				_logger.Debug("{MethodName} is called {Arguments}", @string, stringBuilder.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
					Type result = __item2.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @string, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", @string, exception);
					throw;
				}
			}
		}
	}
}
