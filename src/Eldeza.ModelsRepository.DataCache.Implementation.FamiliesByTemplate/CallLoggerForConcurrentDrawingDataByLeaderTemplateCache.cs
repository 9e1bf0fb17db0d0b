/*
 * Wraps one cache object that serves DrawingDataByLeaderTemplate data and writes a debug log entry
 * before and after each call it passes on. On failure it writes a warning and rethrows. The
 * constructor casts the wrapped object to six cache interfaces and keeps one reference per
 * interface. Each member forwards to the field whose interface declares it, timing the inner call
 * with a Stopwatch. The inner DataCacheEntryRequested event is relayed through a private event, so
 * handlers added on the wrapper hear what the wrapped cache raises. Every log entry names
 * ConcurrentDrawingDataByLeaderTemplateCache rather than this class, so the logs read as if the
 * wrapped cache wrote them.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// Implements the same six interfaces it casts the wrapped object to, so it can stand wherever
    /// that object is expected. Apart from the event relay and the logger, it keeps no state of its
    /// own, and every result comes from the wrapped object.
    /// </summary>
    [DebuggerStepThrough, InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDrawingDataByLeaderTemplateCache
        : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>
        , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>
        , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>
        , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase
        , global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache
        , global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The six fields below all refer to the single object passed to the constructor, each
        /// typed as one interface. The methods choose a field by the interface that declares them,
        /// not by any difference in the object.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives the Debug entries for calls and returns, and the Warning entries for
        /// exceptions, from every member below.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// __value is typed as object and checked only by the casts below. An object missing any
        /// one of the six interfaces makes construction throw InvalidCastException before the event
        /// subscription is made.
        /// </summary>
        internal CallLoggerForConcurrentDrawingDataByLeaderTemplateCache
            (object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // These checks come before the casts because casting null to an interface succeeds
            // without error. Without them, a null __value would leave all six fields null and fail
            // only on the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            // These are explicit casts of the same reference, so each field reads the same
            // object's state, and none of them copies it.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

            // This must run after __item3 is assigned because it subscribes through that field.
            // From this point on, whenever the wrapped cache raises DataCacheEntryRequested, the
            // private forwarder below runs.
            __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Holds the handlers that callers attach through the wrapper. They are kept here rather
        /// than on the wrapped cache, so they are reached only through the relay in the forwarder
        /// method.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit interface implementation, so the event is visible only through
        /// IConcurrentDataCacheInternal&lt;DrawingDataByLeaderTemplate&gt;. Adding and removing are
        /// logged and timed like the methods, but they change only the private event, never the
        /// wrapped cache's subscriber list.
        /// </summary>
        event InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>.DataCacheEntryRequested
        {
            add
            {
                // The logged text for value comes from the delegate's ToString, which gives its
                // type name, so log entries cannot tell two handlers of the same type apart. A
                // null value logs as empty text.
                var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.add_DataCacheEntryRequested";
                var builder = new System.Text.StringBuilder();
                builder.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate combination leaves the private event unchanged when value is null,
                    // and adding the same handler twice makes it run twice per raised event.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;

                    stopwatch.Stop();
                    _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and rethrown with throw; so the original stack trace
                    // survives. The warning carries no elapsed time, because the stopwatch is read
                    // only on success.
                    _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            // Mirrors add, but logs remove_DataCacheEntryRequested as the method name.
            remove
            {
                var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.remove_DataCacheEntryRequested";
                var builder = new System.Text.StringBuilder();
                builder.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the invocation list as it was
                    // and raises no error. If the handler was added twice, only its last
                    // occurrence is removed.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;

                    stopwatch.Stop();
                    _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// The wrapped cache calls this with its own eventArgs. The same instance is handed to
        /// every wrapper subscriber, so changes one subscriber makes to it are seen by the next.
        /// The relay itself is not logged.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // With no subscribers the private event is null, and ?.Invoke skips the call, so
            // events raised before anyone subscribes are dropped.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Non-generic form used by callers holding IConcurrentDataCache. It goes through __item0
        /// and returns the untyped IDataCacheEntry.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            // This is the same name the generic overload logs, so the two forms cannot be told
            // apart in the log.
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.GetCacheEntryOrNull";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            // The timing covers only the inner call, since argument formatting and the first debug
            // entry happen earlier. ElapsedMilliseconds is a whole number, so a 0.4 ms call logs 0
            // and a 2.9 ms call logs 2.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.GetCacheEntryOrNull(instanceId);

                stopwatch.Stop();
                // result is logged as it comes back, so a missing entry shows as a null return
                // value rather than as a warning.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Typed form for callers holding IConcurrentDataCache&lt;DrawingDataByLeaderTemplate&gt;,
        /// forwarded through __item1.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> GetCacheEntryOrNull(InstanceId instanceId)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.GetCacheEntryOrNull";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.GetCacheEntryOrNull(instanceId);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item2 as IConcurrentDataCacheBase. The bool is logged and returned
        /// unchanged.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.ContainsDataEntry";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.ContainsDataEntry(instanceId);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. Nothing is returned, so only the elapsed time is logged on
        /// success.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.EnsureCacheEntryCreated";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. The entry the wrapped cache returns is both logged and handed
        /// back.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> PushData(InstanceId id, global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate dataCache)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.PushData";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Each argument adds its own "type name = value " piece, with a trailing space. The
            // Arguments text is built on every call, before _logger.Debug is reached. For example,
            // it reads "…InstanceId id = A …DrawingDataByLeaderTemplate dataCache = B ", where A
            // and B are the ToString results.
            builder.Append($@"Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate dataCache = {dataCache} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item3.PushData(id, dataCache);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. The entry and the data both appear in the log through their
        /// ToString.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> entry, global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate dataCache)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.UpdateData";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> entry = {entry} ");
            builder.Append($@"Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate dataCache = {dataCache} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// This overload takes an entry and the next takes an InstanceId, but both log the name
        /// ClearData, so only the logged argument text shows which one ran.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> entry)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.ClearData";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> entry = {entry} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3 with the id as given.
        /// </summary>
        public void ClearData(InstanceId id)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.ClearData";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The handler and callContext pass straight to the wrapped cache, so the handler's own
        /// invocations are not logged or timed separately. Their time counts toward this call's
        /// elapsed time. An exception from the handler that the wrapped cache lets through is
        /// logged here as a warning and rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>> handler, TCallContext callContext)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.ForeachDataBasedOn";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            builder.Append($@"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>> handler = {handler} ");
            // typeof(TCallContext) fills in the runtime type name, so the log shows the concrete
            // context type, for example System.Int32. A null callContext logs as empty text.
            builder.Append($@"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The generic argument is passed on explicitly, so the wrapped cache sees the same
                // TCallContext the caller used.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The only member forwarded through __item4, the
        /// IConcurrentDataCacheWithCreation&lt;DrawingDataByLeaderTemplate&gt; view.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.GetOrAddDataCacheEntry";
            var builder = new System.Text.StringBuilder();
            builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);

                stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The property getter is logged like a method under the name get_DataId, and its value is
        /// read through __item2.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCache.get_DataId";
                var builder = new System.Text.StringBuilder();
                // The builder is left empty because a getter has no arguments, so the Arguments
                // placeholder receives an empty string.
                _logger.Debug(@"{MethodName} is called {Arguments}", methodName, builder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                { var result = __item2.DataId;

                    stopwatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result; }
                catch(Exception ex)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}",methodName, ex);
                    throw;
                }
            }
        }
    }
}
