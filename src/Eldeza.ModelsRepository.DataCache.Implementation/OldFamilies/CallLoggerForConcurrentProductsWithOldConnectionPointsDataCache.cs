/*
 * Wraps one concurrent data cache object for products with old connection points and passes every
 * interface call straight through to it. Each call is logged at Debug with its arguments, its
 * result where there is one and the elapsed milliseconds, and each failure is logged at Warning
 * and then rethrown. The constructor casts the single wrapped object to each of six interfaces and
 * keeps one reference per interface, so each member forwards through the reference for the
 * interface that declares it. Entry-requested events are relayed: the wrapper subscribes once to
 * the inner cache's event and replays each raise to handlers attached through the wrapper.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these pass-through members, so stepping
	/// into a cache call lands in the wrapped object rather than here.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProductsWithOldConnectionPointsDataCache : IConcurrentDataCacheInternal<IProductsWithOldConnectionPointsData>, IConcurrentDataCacheWithCreation<IProductsWithOldConnectionPointsData>, IConcurrentDataCache<IProductsWithOldConnectionPointsData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
	{
		/// <summary>
		/// All six interface fields below refer to the same object and differ only in static type,
		/// so the forwarding calls need no cast at each call site.
		/// </summary>
		private readonly IConcurrentDataCache _dataCache;
		private readonly IConcurrentDataCache<IProductsWithOldConnectionPointsData> _typedDataCache;
		private readonly IConcurrentDataCacheBase _dataCacheBase;
		private readonly IConcurrentDataCacheInternal<IProductsWithOldConnectionPointsData> _dataCacheInternal;
		private readonly IConcurrentDataCacheWithCreation<IProductsWithOldConnectionPointsData> _dataCacheWithCreation;
		private readonly IConcurrentSimpleDataCache _simpleDataCache;
		private readonly ILogger _logger;

		/// <summary>
		/// Holds the handlers attached through the wrapper; they are kept here and not on the inner
		/// cache, and are reached only through OnDataCacheEntryRequested.
		/// </summary>
		private event InitializeDataCacheEventHandler? ForwardedDataCacheEntryRequested;

		/// <summary>
		/// Explicit implementation, so the event is visible only through the internal cache
		/// interface. Adding or removing a handler changes only the wrapper's own list; the inner
		/// cache's invocation list keeps just the one relay handler from the constructor.
		/// </summary>
		event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithOldConnectionPointsData>.DataCacheEntryRequested
		{
			add
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.add_DataCacheEntryRequested";
				// Interpolating a null handler yields an empty string, so a null value logs as
				// "value = " with nothing after it.
				var arguments = new StringBuilder()
					.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ")
					.ToString();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
				// The stopwatch is stopped only on the success path; a failing call logs the
				// exception without any elapsed time.
				var stopwatch = Stopwatch.StartNew();
				try
				{
					ForwardedDataCacheEntryRequested += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					// A bare throw rethrows the original exception with its stack trace, so apart
					// from the log line the wrapper does not change what the caller sees.
					throw;
				}
			}
			remove
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.remove_DataCacheEntryRequested";
				var arguments = new StringBuilder()
					.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ")
					.ToString();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
				var stopwatch = Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves a C# delegate unchanged, and
					// the removal still logs a normal return.
					ForwardedDataCacheEntryRequested -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Relay target subscribed in the constructor: when the inner cache raises its event, the
		/// same event args object goes to every handler attached through the wrapper. With none
		/// attached, the null-conditional call does nothing.
		/// </summary>
		private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
		{
			ForwardedDataCacheEntryRequested?.Invoke(eventArgs);
		}

		/// <summary>
		/// __value is typed object so that one instance can back every interface. An object lacking
		/// any of the six interfaces makes the matching explicit cast throw InvalidCastException
		/// before construction finishes.
		/// </summary>
		internal CallLoggerForConcurrentProductsWithOldConnectionPointsDataCache(object __value, ILogger logger)
		{
			// Both guard checks run before any field is assigned.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			_dataCache = (IConcurrentDataCache)__value;
			_typedDataCache = (IConcurrentDataCache<IProductsWithOldConnectionPointsData>)__value;
			_dataCacheBase = (IConcurrentDataCacheBase)__value;
			_dataCacheInternal = (IConcurrentDataCacheInternal<IProductsWithOldConnectionPointsData>)__value;
			_dataCacheWithCreation = (IConcurrentDataCacheWithCreation<IProductsWithOldConnectionPointsData>)__value;
			_simpleDataCache = (IConcurrentSimpleDataCache)__value;
			// Subscribed last, after all casts have succeeded, so a failed cast never leaves the
			// inner cache holding a handler that points to a half-built wrapper.
			_dataCacheInternal.DataCacheEntryRequested += OnDataCacheEntryRequested;
		}

		/// <summary>
		/// Untyped overload, reachable only through IConcurrentDataCache. It logs under the same
		/// method name as the public typed overload below.
		/// </summary>
		IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.GetCacheEntryOrNull";
			// Each argument is written as its declared type, its name and its value, followed by a
			// space. For an id whose ToString gives 42, the text is
			// "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = 42 ".
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				IDataCacheEntry result = _dataCache.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				// A null result is logged and returned unchanged.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Public typed overload, forwarded through the generic cache interface rather than the
		/// untyped one.
		/// </summary>
		public IDataCacheEntry<IProductsWithOldConnectionPointsData> GetCacheEntryOrNull(InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.GetCacheEntryOrNull";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				IDataCacheEntry<IProductsWithOldConnectionPointsData> result = _typedDataCache.GetCacheEntryOrNull(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public bool ContainsDataEntry(InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.ContainsDataEntry";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Forwarded through the base interface reference, which is the interface that
				// declares ContainsDataEntry.
				bool result = _dataCacheBase.ContainsDataEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Void forwards such as this one log only the elapsed time on success, with no return
		/// value.
		/// </summary>
		public void EnsureCacheEntryCreated(InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.EnsureCacheEntryCreated";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheInternal.EnsureCacheEntryCreated(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// Two arguments give two segments in declaration order, id first and then data, each
		/// ending in a space.
		/// </summary>
		public IDataCacheEntry<IProductsWithOldConnectionPointsData> PushData(InstanceId id, IProductsWithOldConnectionPointsData dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.PushData";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ")
				.Append($"Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData dataCache = {dataCache} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// PushData goes through the internal interface, and the returned entry is passed
				// back as is.
				IDataCacheEntry<IProductsWithOldConnectionPointsData> result = _dataCacheInternal.PushData(id, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public void UpdateData(IDataCacheEntry<IProductsWithOldConnectionPointsData> entry, IProductsWithOldConnectionPointsData dataCache)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.UpdateData";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData> entry = {entry} ")
				.Append($"Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData dataCache = {dataCache} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheInternal.UpdateData(entry, dataCache);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The two ClearData overloads, one by entry and one by id, log under the same method name,
		/// so only the logged argument text tells them apart.
		/// </summary>
		public void ClearData(IDataCacheEntry<IProductsWithOldConnectionPointsData> entry)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.ClearData";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData> entry = {entry} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheInternal.ClearData(entry);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public void ClearData(InstanceId id)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.ClearData";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheInternal.ClearData(id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// The handler is passed through unchanged. If the inner cache invokes it during this call,
		/// its running time counts in the logged duration, and an exception it throws reaches the
		/// catch below and is logged as this method's failure.
		/// </summary>
		public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductsWithOldConnectionPointsData>> handler, TCallContext callContext)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.ForeachDataBasedOn";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ")
				.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>> handler = {handler} ")
				.Append($"{typeof(TCallContext)} callContext = {callContext} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				_dataCacheInternal.ForeachDataBasedOn(instanceId, handler, callContext);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public IDataCacheEntry<IProductsWithOldConnectionPointsData> GetOrAddDataCacheEntry(InstanceId instanceId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.GetOrAddDataCacheEntry";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// GetOrAddDataCacheEntry is forwarded through the creation interface reference.
				IDataCacheEntry<IProductsWithOldConnectionPointsData> result = _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public Type DataId
		{
			get
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.OldFamilies.ConcurrentProductsWithOldConnectionPointsDataCache.get_DataId";
				// A property getter has no arguments, so an empty string fills the Arguments
				// placeholder and the message keeps the same shape as the method logs.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);
				var stopwatch = Stopwatch.StartNew();
				try
				{
					Type result = _dataCacheBase.DataId;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
	}
}
