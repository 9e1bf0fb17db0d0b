/*
 * Wraps one view data cache object so that each call through its interfaces is logged at debug
 * level with its arguments, its return value and the elapsed milliseconds, while any exception is
 * logged as a warning and rethrown. The constructor casts the single wrapped object to three
 * interfaces and keeps each cast in its own field. Every member forwards to the field typed for
 * the interface it implements. The wrapper holds no cache state of its own, so each result is
 * whatever the wrapped cache returned. Once construction succeeds, its members can be called in
 * any order.
 */
using Eldeza.ModelsRepository.DataCache.Implementation;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Журналирует вызовы кэша данных о ProductView.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed internal class CallLoggerForConcurrentViewDataCache : Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<IViewData>, IConcurrentDataCacheBase, IConcurrentDataCache
    {
        /// <summary>
        /// Three views of one wrapped object; unlike the local-changes wrapper, this one exposes no
        /// creation or event members.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Typed view of the wrapped cache, used only by the generic GetCacheEntryOrNull so that it
        /// gets back a typed entry without casting.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Shared by every member and assigned only after both null checks have passed.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        ///  Создает экземпляр класса <see cref="CallLoggerForConcurrentViewDataCache"/>.
        /// </summary>
        /// <param name="__value">Диагностируемое свойство.</param>
        /// <param name="logger">Компонент для получения информации о выполямом методе.</param>
        internal CallLoggerForConcurrentViewDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Null checks come first so a null argument is not reported as a cast failure.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The wrapped object must implement all three interfaces; otherwise the cast throws
            // and the wrapper is never created.
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        }

        /// <summary>
        /// Explicit non-generic variant; it logs under the same name as the generic one below.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            {
                // The logged name is ConcurrentViewDataCache, not this wrapper's class name, so
                // log lines are attributed to the wrapped cache's type.
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDataCache.GetCacheEntryOrNull";
                StringBuilder __perfcounterparameters = new StringBuilder();
                // typeof(InstanceId) formats as the type's full name, so the argument text reads
                // "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = " followed by the
                // id's ToString and a trailing space.
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                // Timing starts only after the call line is logged, so building and writing the
                // argument text is not counted in the elapsed time.
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // A null result from the wrapped cache is logged as the return value and
                    // passed back unchanged.
                    IDataCacheEntry __result =
                  __item0.GetCacheEntryOrNull(instanceId);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __perfcountername, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __ex)
                {
                    // On failure the warning carries the exception object itself, and the
                    // stopwatch is never stopped because nothing reads it afterwards.
                    _logger.Warning("{MethodName} throws {@Exception}",
                    __perfcountername, __ex);
                    // The bare throw keeps the wrapped cache's stack trace, so the caller sees the
                    // same exception it would see without the wrapper.
                    throw;
                }
            }
        }

        /// <summary>
        /// Also explicit, so a caller holding the concrete wrapper type reaches neither overload
        /// without casting to an interface.
        /// </summary>
        IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData> IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>.GetCacheEntryOrNull(InstanceId instanceId)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDataCache.GetCacheEntryOrNull";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // Goes through the generic field, so the entry is returned as
                    // IDataCacheEntry<IViewData> without any cast inside the wrapper.
                    IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData> __result =
                  __item1.GetCacheEntryOrNull(instanceId);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __perfcountername, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                    __perfcountername, __ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded through the base interface field, which also serves DataId.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDataCache.ContainsDataEntry";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // Both true and false are logged as a normal return value; only an exception
                    // produces a warning.
                    bool __result =
                  __item2.ContainsDataEntry(instanceId);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __perfcountername, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                    __perfcountername, __ex);
                    throw;
                }
            }
        }
        /// <summary>
        ///  Идентификатор кэшируемого объекта.
        /// </summary>
        public Type DataId
        {
            // Reading the property is logged and timed like a method call, so each successful read
            // issues two debug calls.
            get
            {
                {
                    const string __perfcountername =
                    @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDataCache.get_DataId";
                    StringBuilder __perfcounterparameters = new StringBuilder();
                    // No arguments are appended, so the call line logs an empty argument string.
                    _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                    __perfcounterparameters.ToString());
                    Stopwatch __stopWatch = Stopwatch.StartNew();
                    try
                    {
                        // The Type comes straight from the wrapped cache, and the wrapper neither
                        // checks nor changes it.
                        System.Type __result =
                      __item2.DataId;
                        __stopWatch.Stop();
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        __perfcountername, __result, __stopWatch.ElapsedMilliseconds);
                        return __result;
                    }
                    catch (Exception __ex)
                    {
                        // A failing getter is logged under get_DataId, the accessor's method name,
                        // not under the property name.
                        _logger.Warning("{MethodName} throws {@Exception}",
                        __perfcountername, __ex);
                        throw;
                    }
                }
            }
        }
    }
}
