/*
 * Wraps one cache object and logs each call that passes through it. Each member first writes a
 * Debug entry with its arguments and starts a Stopwatch. It then forwards the call and writes a
 * second Debug entry with the result (if any) and the elapsed milliseconds. If the call throws, it
 * writes a Warning with the exception and rethrows it. The constructor casts the single wrapped
 * object to several cache interfaces, and each member forwards through the view for the interface
 * it implements. The DataCacheEntryRequested event is relayed: a private handler subscribed to the
 * wrapped cache raises this wrapper's own event.
 */
#nullable enable
#pragma warning disable 169, 162, 219, 1591, 1573

using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// Logger for concurrent components of type Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDocumentationSetStampTemplatesCache : IConcurrentDataCacheInternal<DocumentationSetStampTemplateEntries>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<DocumentationSetStampTemplateEntries>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<DocumentationSetStampTemplateEntries>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// View of the wrapped object as the non-generic IConcurrentDataCache; only the explicit
        /// GetCacheEntryOrNull implementation reads it.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        /// <summary>
        /// Generic view used by the public GetCacheEntryOrNull, which returns the typed, nullable
        /// entry.
        /// </summary>
        private readonly IConcurrentDataCache<DocumentationSetStampTemplateEntries> __item1;
        /// <summary>
        /// Base view shared by ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Internal view behind EnsureCacheEntryCreated, PushData, UpdateData, both ClearData
        /// overloads and ForeachDataBasedOn. The constructor also attaches the event relay through
        /// this view.
        /// </summary>
        private readonly IConcurrentDataCacheInternal<DocumentationSetStampTemplateEntries> __item3;
        /// <summary>
        /// Creation view, read only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<DocumentationSetStampTemplateEntries> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every Debug and Warning entry written here. The constructor guard is applied to
        /// it before it is stored.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Backing delegate for the event this wrapper exposes. It is filled through the explicit
        /// add and remove accessors and invoked by the relay handler. It stays null until the first
        /// subscriber is added.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// DataCacheEntryRequested
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries>.DataCacheEntryRequested
        {
            // Subscribing is logged and timed like any forwarded call. The handler is stored on
            // this wrapper, not on the wrapped cache.
            add
            {
                // The name logged is the wrapped cache's type plus the accessor name, not this
                // wrapper's name. Log entries therefore read as calls on the cache itself.
                string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.add_DataCacheEntryRequested";
                StringBuilder logArguments = new StringBuilder();
                // The delegate is written through string interpolation, so a null value appears as
                // an empty string after the equals sign.
                logArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

                // Timing starts after the "is called" entry is written, so the elapsed
                // milliseconds cover only the delegate combination below.
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Only this wrapper's backing field changes here. The wrapped cache keeps the
                    // single relay handler attached in the constructor, however many subscribers
                    // are added here.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // On failure, the success entry is skipped and the exception is logged at
                    // Warning level. The bare throw then rethrows the same exception with its
                    // original stack trace, so callers see what they would see without the
                    // wrapper.
                    _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                    throw;
                }
            }

            // Unsubscribing mirrors add: it writes a Debug entry with the delegate, times the
            // removal and logs failures before rethrowing.
            remove
            {
                string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.remove_DataCacheEntryRequested";
                StringBuilder logArguments = new StringBuilder();
                logArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // By the language's delegate rules, removing a handler that was never added
                    // leaves the event unchanged and does not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relay target attached to the wrapped cache's event. It passes the same event arguments
        /// on to every subscriber added through this wrapper. It writes no log entries, and the
        /// null-conditional invoke makes it do nothing when no one is subscribed.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal CallLoggerForConcurrentDocumentationSetStampTemplatesCache(object __value, ILogger logger)
        {
            // Both arguments are checked before any field is assigned or any cast is attempted.
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");

            // The logger is stored before the casts, but a cast failure still aborts the
            // constructor, so no partly built wrapper reaches the caller.
            _logger = logger;
            // Each line below is a direct cast of the same object. If the object lacks any one of
            // these interfaces, an InvalidCastException is thrown here. For example, an object
            // implementing only IConcurrentDataCache passes this first cast and fails at the next
            // one.
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<DocumentationSetStampTemplateEntries>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<DocumentationSetStampTemplateEntries>)__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<DocumentationSetStampTemplateEntries>)__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // The subscription is made last, after every view is set, so a relayed event never
            // finds an unassigned field. From then on, the wrapped cache's delegate list holds a
            // reference to this wrapper.
            __item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull
        /// </summary>
        IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            // This explicit implementation is reached only through a reference typed as the
            // non-generic IConcurrentDataCache. It logs the same method name as the public
            // overload, so the log does not show which of the two was used.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.GetCacheEntryOrNull";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The non-generic entry is logged and returned exactly as received, with no check
                // or conversion.
                IDataCacheEntry result = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.IConcurrentDataCache`1[TDataEntries].GetCacheEntryOrNull
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries>? GetCacheEntryOrNull(InstanceId instanceId)
        {
            // Public overload for callers that hold the wrapper or the generic interface. It
            // forwards through the generic view rather than the non-generic one.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.GetCacheEntryOrNull";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The return type is nullable. A null result is written to the Debug entry and
                // handed back unchanged.
                IDataCacheEntry<DocumentationSetStampTemplateEntries>? result = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.ContainsDataEntry
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            // The membership check is logged with its boolean result, so each call shows both the
            // id asked for and the answer.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.ContainsDataEntry";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // This forwards through the base view. The result comes from the wrapped cache
                // alone, with no caching or second lookup here.
                bool result = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].EnsureCacheEntryCreated
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            // This void member has no result, so its success entry records only the method name
            // and the elapsed time.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.EnsureCacheEntryCreated";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Whatever the wrapped cache does for an id that already has an entry is passed
                // through unchanged.
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].PushData
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries> PushData(InstanceId id, DocumentationSetStampTemplateEntries dataCache)
        {
            // PushData logs both arguments and the entry returned by the wrapped cache.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.PushData";
            StringBuilder logArguments = new StringBuilder();
            // Arguments are appended in parameter order, each ending with a space. The string is
            // built on every call, before the logger sees it, whatever log level is enabled.
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The data is written through its own ToString, so the cost and content of this entry
            // depend on that type.
            logArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The entry returned by the wrapped cache is logged and then returned as is.
                IDataCacheEntry<DocumentationSetStampTemplateEntries> result = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].UpdateData
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries> entry, DocumentationSetStampTemplateEntries dataCache)
        {
            // UpdateData logs the entry and the new data, then forwards both in the same order.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.UpdateData";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries> entry = {entry} ");
            logArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The entry passed in goes straight to the wrapped cache, so it must be one that
                // cache accepts. Nothing here checks where it came from.
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].ClearData
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries> entry)
        {
            // This overload clears through an entry object, while the next one clears by id. Both
            // log the same method name, and only the argument text tells them apart.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.ClearData";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The entry reference reaches the wrapped cache unchanged.
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].ClearData
        /// </summary>
        public void ClearData(InstanceId id)
        {
            // Clearing by id logs the id and times the forwarded call.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.ClearData";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Any exception from the wrapped cache, such as one for an id it does not handle,
                // is logged as a Warning and rethrown.
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal`1[TData].ForeachDataBasedOn
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries>> handler, TCallContext callContext)
        {
            // This is a generic method, so the call context's type is known only when it is
            // called. That type is therefore written at runtime instead of as fixed text.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.ForeachDataBasedOn";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            logArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetStampTemplateEntries>> handler = {handler} ");
            // typeof(TCallContext) prints the full type name; for example, with TCallContext as
            // int the text starts with "System.Int32 callContext =". The context value itself is
            // written through its ToString.
            logArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The handler and context are passed through untouched. Any time the wrapped cache
                // spends calling the handler during this call is included in the logged elapsed
                // milliseconds.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", logMethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation`1[TDataEntries].GetOrAddDataCacheEntry
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<DocumentationSetStampTemplateEntries> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            // GetOrAddDataCacheEntry forwards through the creation view and logs the entry it
            // returns.
            string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.GetOrAddDataCacheEntry";
            StringBuilder logArguments = new StringBuilder();
            logArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Whether the entry was found or newly added, the log shows the same kind of
                // result entry, so the two cases cannot be told apart here.
                IDataCacheEntry<DocumentationSetStampTemplateEntries> result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logger method for Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.DataId
        /// </summary>
        public Type DataId
        {
            // The property getter is logged like a method, under the accessor name get_DataId.
            // Reading DataId therefore writes two Debug entries every time.
            get
            {
                string logMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetStampTemplatesCache.get_DataId";
                StringBuilder logArguments = new StringBuilder();
                // There are no arguments, so the "is called" entry carries an empty argument
                // string.
                _logger.Debug("{MethodName} is called {Arguments}", logMethodName, logArguments.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // The Type value comes from the base view and is returned without being
                    // stored, so each read reaches the wrapped cache again.
                    Type result = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", logMethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", logMethodName, exception);
                    throw;
                }
            }
        }
    }
}
