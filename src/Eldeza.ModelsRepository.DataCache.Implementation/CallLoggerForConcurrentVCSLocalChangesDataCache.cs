/*
 * Wraps one cache object for local VCS change data behind the same six cache interfaces and writes
 * log entries around every call it forwards. The constructor casts the wrapped object to each
 * interface and keeps one field per view, and each member forwards to the view that declares it.
 * Every member follows the same sequence: format the arguments, log the call, time the inner call
 * with a stopwatch, then log the result and elapsed milliseconds, or log a warning and rethrow.
 * The DataCacheEntryRequested event is relayed: the wrapper subscribes to the inner object once
 * and re-raises that event to its own subscribers.
 */
using Eldeza.ModelsRepository.DataCache.Implementation;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Журналирует вызовы кэша данных о локальных изменениях VCS.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("", "CA1506:Не использовать избыточное связывание классов",
    Justification = "Требуется для реализации функциональности")]
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed internal class CallLoggerForConcurrentVCSLocalChangesDataCache :
        IConcurrentDataCacheInternal<IVCSLocalChangesData>,
        IConcurrentDataCacheWithCreation<IVCSLocalChangesData>,
        IConcurrentDataCache<IVCSLocalChangesData>,
        IConcurrentDataCacheBase,
        IConcurrentSimpleDataCache,
        IConcurrentDataCache
    {
        /// <summary>
        /// All six views refer to the one object given to the constructor, so every member reaches
        /// the same instance whichever field it uses.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every call, return and failure record; the constructor checks it before storing
        /// it.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers added through this wrapper; they are reached only through the relay
        /// method below, never by the inner cache directly.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Explicit implementation, so the event is visible only through the internal cache
        /// interface; adding and removing change only the private field, and each is logged like a
        /// method call.
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>.DataCacheEntryRequested
        {
            add
            {
                {
                    const string __perfcountername =
                    @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.add_DataCacheEntryRequested";
                    StringBuilder __perfcounterparameters = new StringBuilder();
                    // A delegate formats as its type name, so the log shows the handler type and
                    // not which method was added; a null value formats as empty text.
                    __perfcounterparameters.Append(
                    $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                    _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                    __perfcounterparameters.ToString());
                    // Only the change to the handler list is timed; formatting and the first log
                    // write happen before the stopwatch starts.
                    Stopwatch __stopWatch = Stopwatch.StartNew();
                    try
                    {
                        // Adding the same handler twice makes it run twice per event, following
                        // ordinary delegate combination.
                        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                        __stopWatch.Stop();
                        _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                          __perfcountername, __stopWatch.ElapsedMilliseconds);
                    }
                    catch (Exception __ex)
                    {
                        // The exception goes to the logger as a structured argument, and no
                        // elapsed time is recorded because the stopwatch is read only on success.
                        _logger.Warning("{MethodName} throws {@Exception}",
                        __perfcountername, __ex);
                        // A bare throw keeps the original exception and its stack trace, so
                        // callers see the same failure they would see without the wrapper.
                        throw;
                    }
                }
            }
            remove
            {
                {
                    const string __perfcountername =
                    @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.remove_DataCacheEntryRequested";
                    StringBuilder __perfcounterparameters = new StringBuilder();
                    __perfcounterparameters.Append(
                    $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                    _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                    __perfcounterparameters.ToString());
                    Stopwatch __stopWatch = Stopwatch.StartNew();
                    try
                    {
                        // Removing a handler that is not in the list leaves the list unchanged and
                        // raises no error; if it was added twice, one copy remains.
                        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                        __stopWatch.Stop();
                        _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                          __perfcountername, __stopWatch.ElapsedMilliseconds);
                    }
                    catch (Exception __ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}",
                        __perfcountername, __ex);
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Relay subscribed to the inner cache in the constructor; it passes the inner cache's
        /// event arguments on unchanged to the handlers added here.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // With no subscriber the null-conditional call does nothing, so the inner cache may
            // raise the event before anyone subscribes through this wrapper.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        ///  Создает экземпляр класса <see cref="CallLoggerForConcurrentVCSLocalChangesDataCache"/>.
        /// </summary>
        /// <param name="__value">Диагностируемое свойство.</param>
        /// <param name="logger">Компонент для получения информации о выполямом методе.</param>
        internal CallLoggerForConcurrentVCSLocalChangesDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each cast is an explicit reference conversion, so an object lacking any one of these
            // interfaces makes construction fail with InvalidCastException at the first missing
            // one, before the event relay is attached.
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>)__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>)__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Attached last, after every cast has succeeded; from here on an event raised by the
            // inner cache reaches handlers added through this wrapper, and the inner object holds
            // a reference to this wrapper through the subscription.
            __item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// Explicit implementation, reached only through an IConcurrentDataCache reference; it goes
        /// to the non-generic view and returns the untyped entry exactly as the inner cache gives
        /// it.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            {
                // The generic overload below uses the same log name, so the log lines alone do not
                // tell the two overloads apart.
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.GetCacheEntryOrNull";
                StringBuilder __perfcounterparameters = new StringBuilder();
                // The typeof expression formats as the full type name, so the text reads
                // "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = " followed by the
                // id's ToString and a trailing space.
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                // The template slots are filled in order: the constant for MethodName and the
                // built text for Arguments.
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    IDataCacheEntry __result =
                  __item0.GetCacheEntryOrNull(instanceId);
                    __stopWatch.Stop();
                    // ElapsedMilliseconds truncates to whole milliseconds, so a call taking 0.7 ms
                    // logs 0 and one taking 12.9 ms logs 12.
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
        /// Typed lookup through the generic view; whatever the inner cache returns is logged and
        /// passed back unchanged.
        /// </summary>
        public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.GetCacheEntryOrNull";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> __result =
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
        /// Answered by the base view; the boolean appears in the return log line.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.ContainsDataEntry";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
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
        /// Has no result, so its return log line carries only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.EnsureCacheEntryCreated";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // Goes through the internal view, as do the other data-changing members below.
                    __item3.EnsureCacheEntryCreated(id);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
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
        /// The arguments are appended in parameter order, id first and then data, each followed by
        /// a space, into one Arguments text.
        /// </summary>
        public IDataCacheEntry<IVCSLocalChangesData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData dataCache)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.PushData";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
                // A value whose type does not override ToString formats as its type name, and a
                // null one as empty text, giving "... dataCache = ".
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData)} dataCache = {dataCache} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    IDataCacheEntry<IVCSLocalChangesData> __result =
                  __item3.PushData(id, dataCache);
                    __stopWatch.Stop();
                    // The returned entry is handed to the logger before it is returned, so how it
                    // appears depends on its own formatting.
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
        /// The entry and the new data are forwarded together in one inner call; nothing is checked
        /// or changed here.
        /// </summary>
        public void UpdateData(IDataCacheEntry<IVCSLocalChangesData> entry, Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData dataCache)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.UpdateData";
                StringBuilder __perfcounterparameters = new StringBuilder();
                // This parameter's type is written as fixed text rather than taken from typeof, so
                // the log keeps this wording even if the parameter type changes.
                __perfcounterparameters.Append(
                $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> entry = {entry} ");
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData)} dataCache = {dataCache} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    __item3.UpdateData(entry, dataCache);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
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
        /// Both ClearData overloads share one log name, so the argument name in the log, entry or
        /// id, is what tells them apart.
        /// </summary>
        public void ClearData(IDataCacheEntry<IVCSLocalChangesData> entry)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.ClearData";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData> entry = {entry} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    __item3.ClearData(entry);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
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
        /// Clears by id through the internal view; like the overload above it returns nothing, so
        /// only the elapsed time is logged on return.
        /// </summary>
        public void ClearData(InstanceId id)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.ClearData";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    __item3.ClearData(id);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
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
        /// The handler and call context are passed to the inner cache unwrapped, so calls the inner
        /// cache makes to the handler are not logged separately; they count in this method's
        /// elapsed time only if made before the inner call returns.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IVCSLocalChangesData>> handler, TCallContext callContext)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.ForeachDataBasedOn";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                // The handler is formatted with its ToString, which for a delegate gives its type
                // name.
                __perfcounterparameters.Append(
                $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>> handler = {handler} ");
                // typeof(TCallContext) gives the closed type at run time, so a call with an int
                // context of 5 logs "System.Int32 callContext = 5 ".
                __perfcounterparameters.Append(
                $"{typeof(TCallContext)} callContext = {callContext} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                      __perfcountername, __stopWatch.ElapsedMilliseconds);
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
        /// Goes through the creation view; the returned entry is logged and passed back unchanged.
        /// </summary>
        public IDataCacheEntry<IVCSLocalChangesData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            {
                const string __perfcountername =
                @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.GetOrAddDataCacheEntry";
                StringBuilder __perfcounterparameters = new StringBuilder();
                __perfcounterparameters.Append(
                $"{typeof(Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                __perfcounterparameters.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    IDataCacheEntry<IVCSLocalChangesData> __result =
                  __item4.GetOrAddDataCacheEntry(instanceId);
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
            // Property reads are logged like method calls; with no arguments the builder stays
            // empty, so the call entry logs an empty Arguments text.
            get
            {
                {
                    const string __perfcountername =
                    @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSLocalChangesDataCache.get_DataId";
                    StringBuilder __perfcounterparameters = new StringBuilder();
                    _logger.Debug("{MethodName} is called {Arguments}", __perfcountername,
                    __perfcounterparameters.ToString());
                    Stopwatch __stopWatch = Stopwatch.StartNew();
                    try
                    {
                        // The value is read from the base view on every access; the wrapper stores
                        // nothing.
                        System.Type __result =
                      __item2.DataId;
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
        }
    }
}
