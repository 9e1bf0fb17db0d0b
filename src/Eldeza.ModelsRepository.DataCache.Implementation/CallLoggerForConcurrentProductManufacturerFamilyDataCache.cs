/*
 * Wraps one cache object behind six of its interfaces and forwards each call to it. Every call is
 * logged at debug level with its arguments, its result and the time it took, and a warning with
 * the exception is logged before the exception is rethrown. The constructor casts the single
 * wrapped object once per interface and keeps each view in its own field. Every member then
 * forwards through the field whose interface declares the call. The DataCacheEntryRequested event
 * is relayed rather than forwarded: the proxy keeps its own subscriber list and re-raises the
 * wrapped object's event to it.
 */
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// DebuggerStepThrough tells the debugger not to stop inside these members when stepping.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass()]
	internal sealed class CallLoggerForConcurrentProductManufacturerFamilyDataCache : global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>, global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>
	{
		/// <summary>
		/// All six fields hold the same wrapped object, each cast to a different interface. This is
		/// how the two GetCacheEntryOrNull overloads reach the target through different interfaces.
		/// </summary>
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> __item1;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
		private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> __item3;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> __item4;
		private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
		/// <summary>
		/// Shared by every member. It receives one debug entry before each forwarded call, one
		/// after a normal return, and one warning when the call throws.
		/// </summary>
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Backing delegate for the proxy's own DataCacheEntryRequested subscribers. It is separate
		/// from the wrapped object's event, which this proxy subscribes to once, in the
		/// constructor.
		/// </summary>
		private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
		/// <summary>
		/// Because this is an explicit implementation, the event is reachable only through the
		/// internal interface. Adding or removing handlers changes the proxy's own list, never the
		/// wrapped object's.
		/// </summary>
		event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>.DataCacheEntryRequested
		{
			add
			{
				// The logged name is ConcurrentProductManufacturerFamilyDataCache rather than this
				// proxy's type name, and every member below logs under that same prefix.
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.add_DataCacheEntryRequested";
				var arguments = new StringBuilder();
				// Interpolation formats the delegate with its ToString, which for a delegate gives
				// its type name. A null value leaves the text after the equals sign empty.
				arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				// Timing starts only after the entry log, so the measured time covers the
				// forwarded work but not the building of the argument text.
				var stopwatch = Stopwatch.StartNew();
				try
				{
					// Inside the class, += on this field-like event goes through its generated add
					// accessor, which combines delegates with a compare-and-swap loop. As a
					// result, concurrent subscriptions are not lost, and adding null leaves the
					// list unchanged.
					Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception ex)
				{
					// On failure the stopwatch is left running and no elapsed time is logged. The
					// bare throw rethrows the same exception with its original stack trace.
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
			// Mirrors add with -=. Removing a handler that was never added leaves the list
			// unchanged.
			remove
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.remove_DataCacheEntryRequested";
				var arguments = new StringBuilder();
				arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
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
		/// Attached to the wrapped object's event in the constructor. Each time the target raises
		/// DataCacheEntryRequested, the same event args go unchanged to the proxy's subscribers,
		/// and this relay itself is not logged.
		/// </summary>
		private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			// The null-conditional invoke reads the delegate once. With no subscribers the event
			// is dropped, and a handler removed on another thread between check and call cannot
			// cause a null reference.
			Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
		}
		/// <summary>
		/// Both arguments are checked by Guard before anything is stored. __value must implement
		/// all six interfaces, otherwise one of the casts below throws InvalidCastException and
		/// construction fails.
		/// </summary>
		internal CallLoggerForConcurrentProductManufacturerFamilyDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull<object>(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
			_logger = logger;
			// These are reference conversions, so the same object is stored six times under
			// different static types and nothing is copied.
			__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
			__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>)__value;
			__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
			__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>)__value;
			__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>)__value;
			__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
			// Subscribing through __item3 reaches the target's internal-interface event, not the
			// proxy's own. From here on, the target holds a reference to this proxy through the
			// delegate.
			__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
		}
		/// <summary>
		/// Explicit implementation for the non-generic cache interface, forwarded through __item0
		/// and returning the non-generic entry type.
		/// </summary>
		global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			// Uses the same method name and argument text as the generic overload below, so the
			// log alone does not tell which of the two was called.
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.GetCacheEntryOrNull";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item0.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// The result is passed to the logger as an object, so whatever the target returns,
				// including null, appears in the return entry.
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
		/// Public overload that returns the typed entry, forwarded through the generic cache view
		/// in __item1.
		/// </summary>
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.GetCacheEntryOrNull";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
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
		public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.ContainsDataEntry";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// ContainsDataEntry and DataId are the members reached through the base view in
				// __item2.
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
		/// The id is formatted through InstanceId's ToString. The call returns nothing, so the exit
		/// entry logs only the elapsed time.
		/// </summary>
		public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.EnsureCacheEntryCreated";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
				// ForeachDataBasedOn all go through the internal view in __item3.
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
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.PushData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			// Both arguments go into one text, each followed by a space, and appear together in a
			// single debug entry.
			arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The entry the target returns is handed back as is, after being logged.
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
		public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> entry, global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.UpdateData";
			var arguments = new StringBuilder();
			// The entry is formatted through its own ToString, the same way dataCache is on the
			// next line.
			arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> entry = {entry} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer dataCache = {dataCache} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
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
		/// <summary>
		/// The two ClearData overloads log the same method name. Only the argument text, which
		/// names the parameter as entry or id, tells them apart.
		/// </summary>
		public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> entry)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.ClearData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> entry = {entry} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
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
		public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.ClearData";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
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
		/// <summary>
		/// The handler and callContext are passed through unchanged, so the callback runs with
		/// whatever context the caller supplied.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>> handler, TCallContext callContext)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.ForeachDataBasedOn";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer>> handler = {handler} ");
			// typeof(TCallContext) prints the closed type argument, for example System.Int32 when
			// called with an int context. A null callContext formats as empty text.
			arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Any time the target spends running handler before it returns is included in the
				// elapsed time. An exception from handler that escapes the target is logged as a
				// warning of this method.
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
		public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.GetOrAddDataCacheEntry";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// GetOrAddDataCacheEntry is the only member reached through the creation view in
				// __item4.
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
		public global::System.Type DataId
		{
			get
			{
				// Logged under get_DataId, the metadata name of the property's getter.
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCache.get_DataId";
				var arguments = new StringBuilder();
				// The getter takes no arguments, so the argument text is empty and the entry ends
				// after "is called".
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
					// The returned Type is logged through its ToString, which gives the full type
					// name.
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
	}
}
