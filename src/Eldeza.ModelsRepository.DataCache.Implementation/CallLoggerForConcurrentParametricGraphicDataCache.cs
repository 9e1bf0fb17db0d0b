/*
 * Wraps one concurrent cache of parametric graphic data and logs every call made to it. The
 * constructor casts a single target object to six cache interfaces and subscribes to the target's
 * DataCacheEntryRequested event. Each property, method and event accessor forwards to the target
 * through one of the two Intercept helpers. Each helper logs the call and its argument text at
 * Debug, times the call, and then logs either the elapsed milliseconds or a Warning with the
 * exception, which it rethrows. Handlers added through this proxy are kept in a private event and
 * receive the events the target raises.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// cache call lands in the target's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentParametricGraphicDataCache
        : IConcurrentDataCacheInternal<IParametricGraphicData>,
          IConcurrentDataCacheWithCreation<IParametricGraphicData>,
          IConcurrentDataCache<IParametricGraphicData>,
          IConcurrentDataCacheBase,
          IConcurrentSimpleDataCache,
          IConcurrentDataCache
    {
        /// <summary>
        /// Log lines use the wrapped implementation's type name rather than this proxy's name, so
        /// each entry reads as a call on the target method.
        /// </summary>
        private const string MethodNamePrefix =
            "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentParametricGraphicDataCache.";

        /// <summary>
        /// Used for every call before it runs; {Arguments} receives the prebuilt argument text of
        /// the member.
        /// </summary>
        private const string CalledTemplate = "{MethodName} is called {Arguments}";
        /// <summary>
        /// Used for calls with no result (void members and event accessors); ReturnsValueTemplate
        /// is used for calls that return a value.
        /// </summary>
        private const string ReturnsTemplate = "{MethodName} returns for {ElapsedTime} ms";
        private const string ReturnsValueTemplate = "{MethodName} returns {ReturnValue} for {ElapsedTime} ms";
        private const string ThrowsTemplate = "{MethodName} throws {@Exception}";

        /// <summary>
        /// All six fields hold the same target object under different interfaces, and each member
        /// calls through the interface that declares the member it forwards.
        /// </summary>
        private readonly IConcurrentDataCache _dataCache;
        private readonly IConcurrentDataCache<IParametricGraphicData> _typedDataCache;
        private readonly IConcurrentDataCacheBase _dataCacheBase;
        private readonly IConcurrentDataCacheInternal<IParametricGraphicData> _internalDataCache;
        private readonly IConcurrentDataCacheWithCreation<IParametricGraphicData> _dataCacheWithCreation;
        private readonly IConcurrentSimpleDataCache _simpleDataCache;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds only the handlers added through this proxy; they are reached through the explicit
        /// interface event below, and the target never sees them directly.
        /// </summary>
        private event InitializeDataCacheEventHandler DataCacheEntryRequestedHandlers;

        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IParametricGraphicData>.DataCacheEntryRequested
        {
            add
            {
                // The subscription itself is logged and timed like any void call, with the
                // handler's ToString as the argument text.
                Intercept(
                    MethodNamePrefix + "add_DataCacheEntryRequested",
                    $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
                    () => DataCacheEntryRequestedHandlers += value);
            }
            remove
            {
                Intercept(
                    MethodNamePrefix + "remove_DataCacheEntryRequested",
                    $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
                    () => DataCacheEntryRequestedHandlers -= value);
            }
        }

        /// <summary>
        /// The target must implement all six interfaces; an explicit cast on a non-null object that
        /// lacks one throws InvalidCastException here, before any logging can happen.
        /// </summary>
        internal CallLoggerForConcurrentParametricGraphicDataCache(object target, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(target, nameof(target));
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
            _logger = logger;
            _dataCache = (IConcurrentDataCache)target;
            _typedDataCache = (IConcurrentDataCache<IParametricGraphicData>)target;
            _dataCacheBase = (IConcurrentDataCacheBase)target;
            _internalDataCache = (IConcurrentDataCacheInternal<IParametricGraphicData>)target;
            _dataCacheWithCreation = (IConcurrentDataCacheWithCreation<IParametricGraphicData>)target;
            _simpleDataCache = (IConcurrentSimpleDataCache)target;
            // Subscribing here lets the proxy relay the target's events to its own handlers,
            // because callers add their handlers to the proxy rather than to the target.
            _internalDataCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
        }

        /// <summary>
        /// The argument text is empty because a getter takes no parameters.
        /// </summary>
        public Type DataId =>
            Intercept(MethodNamePrefix + "get_DataId", string.Empty, () => _dataCacheBase.DataId);

        /// <summary>
        /// This non-generic member and the typed overload below log under the same name, so their
        /// log lines look the same and differ only in which interface the caller used.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            return Intercept(
                MethodNamePrefix + "GetCacheEntryOrNull",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
                () => _dataCache.GetCacheEntryOrNull(instanceId));
        }

        public IDataCacheEntry<IParametricGraphicData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            return Intercept(
                MethodNamePrefix + "GetCacheEntryOrNull",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
                () => _typedDataCache.GetCacheEntryOrNull(instanceId));
        }

        public bool ContainsDataEntry(InstanceId instanceId)
        {
            return Intercept(
                MethodNamePrefix + "ContainsDataEntry",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
                () => _dataCacheBase.ContainsDataEntry(instanceId));
        }

        /// <summary>
        /// Uses the void Intercept because the target method returns nothing.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            Intercept(
                MethodNamePrefix + "EnsureCacheEntryCreated",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
                () => _internalDataCache.EnsureCacheEntryCreated(id));
        }

        /// <summary>
        /// A null dataCache interpolates as an empty string, so the log shows "dataCache = "
        /// followed by nothing.
        /// </summary>
        public IDataCacheEntry<IParametricGraphicData> PushData(InstanceId id, IParametricGraphicData dataCache)
        {
            return Intercept(
                MethodNamePrefix + "PushData",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} "
                + $"Eldeza.ModelsRepository.DataCache.ParametricModeling.IParametricGraphicData dataCache = {dataCache} ",
                () => _internalDataCache.PushData(id, dataCache));
        }

        public void UpdateData(IDataCacheEntry<IParametricGraphicData> entry, IParametricGraphicData dataCache)
        {
            Intercept(
                MethodNamePrefix + "UpdateData",
                $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ParametricModeling.IParametricGraphicData> entry = {entry} "
                + $"Eldeza.ModelsRepository.DataCache.ParametricModeling.IParametricGraphicData dataCache = {dataCache} ",
                () => _internalDataCache.UpdateData(entry, dataCache));
        }

        public void ClearData(IDataCacheEntry<IParametricGraphicData> entry)
        {
            Intercept(
                MethodNamePrefix + "ClearData",
                $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ParametricModeling.IParametricGraphicData> entry = {entry} ",
                () => _internalDataCache.ClearData(entry));
        }

        public void ClearData(InstanceId id)
        {
            Intercept(
                MethodNamePrefix + "ClearData",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
                () => _internalDataCache.ClearData(id));
        }

        /// <summary>
        /// The handler is passed through unwrapped, so any calls the target makes to it are not
        /// logged separately. The time those calls take is counted in this call's elapsed
        /// milliseconds.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(
            InstanceId instanceId,
            Action<TCallContext, IDataCacheEntry<IParametricGraphicData>> handler,
            TCallContext callContext)
        {
            Intercept(
                MethodNamePrefix + "ForeachDataBasedOn",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} "
                + $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ParametricModeling.IParametricGraphicData>> handler = {handler} "
                + $"{typeof(TCallContext)} callContext = {callContext} ",
                () => _internalDataCache.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext));
        }

        /// <summary>
        /// Forwarded through the creation interface, the only one of the six that declares this
        /// method.
        /// </summary>
        public IDataCacheEntry<IParametricGraphicData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            return Intercept(
                MethodNamePrefix + "GetOrAddDataCacheEntry",
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
                () => _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId));
        }

        /// <summary>
        /// Relays a target event to the proxy's handlers without logging it; the null-conditional
        /// Invoke makes the relay a no-op when no handler is attached.
        /// </summary>
        private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            DataCacheEntryRequestedHandlers?.Invoke(eventArgs);
        }

        /// <summary>
        /// Example: a call that takes 12 ms first logs "… is called …" and then "… returns
        /// &lt;result&gt; for 12 ms". If the call throws, the elapsed time is never logged; only
        /// the Warning with the exception is written.
        /// </summary>
        private TResult Intercept<TResult>(string methodName, string arguments, Func<TResult> call)
        {
            LoggerExtensions.Debug<string, string>(_logger, CalledTemplate, methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                TResult result = call();
                // Stopping the stopwatch before the Debug write keeps the logging cost out of the
                // reported time.
                stopwatch.Stop();
                LoggerExtensions.Debug<string, TResult, long>(
                    _logger, ReturnsValueTemplate, methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                LoggerExtensions.Warning<string, Exception>(_logger, ThrowsTemplate, methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the target's failure exactly as if no proxy were present.
                throw;
            }
        }

        /// <summary>
        /// The void counterpart of the generic helper. It follows the same order of logging, timing
        /// and rethrowing, but uses ReturnsTemplate because it has no result to report.
        /// </summary>
        private void Intercept(string methodName, string arguments, Action call)
        {
            LoggerExtensions.Debug<string, string>(_logger, CalledTemplate, methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                call();
                stopwatch.Stop();
                LoggerExtensions.Debug<string, long>(_logger, ReturnsTemplate, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                LoggerExtensions.Warning<string, Exception>(_logger, ThrowsTemplate, methodName, exception);
                throw;
            }
        }
    }
}
