/*
 * Wraps one cache object for IProductWithEveryFamily data and adds call logging to each of its
 * interface members. The object is cast once to each of six interfaces. Every method and accessor
 * then does the same steps: build an argument string, log a Debug "is called" line, time the
 * forwarded call with a Stopwatch, and log the return value and the elapsed milliseconds. If the
 * forwarded call throws, it logs a Warning and rethrows. The DataCacheEntryRequested event is
 * relayed, so handlers added through this wrapper receive events that the inner object raises.
 */
using System;
using System.Text;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// class with interceptors
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentProductWithEveryFamilyDataCache : IConcurrentDataCacheInternal<IProductWithEveryFamily>, IConcurrentDataCacheWithCreation<IProductWithEveryFamily>, IConcurrentDataCache<IProductWithEveryFamily>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
         /// <summary>
         /// All six fields point to the same wrapped object, each typed as one interface so each
         /// member can call through the interface that declares it. For example, the explicit
         /// IConcurrentDataCache.GetCacheEntryOrNull uses __item0 and the public generic overload
         /// uses __item1.
         /// </summary>
         private readonly IConcurrentDataCache @__item0;
         private readonly IConcurrentDataCache<IProductWithEveryFamily> @__item1;
         private readonly IConcurrentDataCacheBase @__item2;
         private readonly IConcurrentDataCacheInternal<IProductWithEveryFamily> @__item3;
         private readonly IConcurrentDataCacheWithCreation<IProductWithEveryFamily> @__item4;
         private readonly IConcurrentSimpleDataCache @__item5;
         /// <summary>
         /// The logger used by every member; the constructor guard makes sure it is never null.
         /// </summary>
         private readonly global::Prisarix.Common.Logging.ILogger _logger;
         /// <summary>
         /// Holds the handlers subscribed through this wrapper. It is separate from the inner
         /// object's own event and is raised only by the relay method below.
         /// </summary>
         private event InitializeDataCacheEventHandler @Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
         /// <summary>
         /// The add and remove accessors change only the wrapper's backing event, not the inner
         /// object's handler list. Handlers registered here are reached through the relay that the
         /// constructor subscribes.
         /// </summary>
         event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductWithEveryFamily>.DataCacheEntryRequested
         {
             /// <summary>
             /// add Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested method
             /// </summary>
             add
             {
                 // The logged name uses the wrapped class name
                 // ConcurrentProductWithEveryFamilyDataCache, so log lines read as calls on that
                 // cache. add_DataCacheEntryRequested is the name C# gives to an event's add
                 // accessor.
                 string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.add_DataCacheEntryRequested";
                 // The argument text is built before the logger is called, so the value's ToString
                 // runs on every call, even when Debug output is turned off.
                 System.Text.StringBuilder __arguments = new StringBuilder();
                 // A delegate interpolates as its type name, not as its target method.
                 __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                 _logger.Debug("{MethodName} is called {Arguments}", 
                     __methodName, 
                     __arguments.ToString());
                 // The stopwatch starts after the "is called" log, so the elapsed time covers only
                 // the wrapped operation and not the logging.
                 var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                 try
                 {
                     // Combining a null value into a field-like event leaves the handler list as
                     // it was.
                     Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                     // The stopwatch is stopped before the return log, so logging time is not
                     // counted. On the exception path it is never stopped, and the Warning does
                     // not report elapsed time.
                     __stopWatch.Stop();
                     _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                         __methodName, 
                         __stopWatch.ElapsedMilliseconds);
                 }
                 catch(Exception ex)
                 {
                     // The exception is passed as a template argument instead of being formatted
                     // into the message text.
                     _logger.Warning("{MethodName} throws {@Exception}", 
                         __methodName, 
                         ex);
                     
                     // A bare throw rethrows the same exception with its original stack trace, so
                     // callers see what they would see without the wrapper.
                     throw;
                 }       
                 finally
                 {           
                 }
             }
             /// <summary>
             /// remove Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested method
             /// </summary>
             remove
             {
                 // Same logging pattern as the add accessor, under the remove accessor's name.
                 string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.remove_DataCacheEntryRequested";
                 System.Text.StringBuilder __arguments = new StringBuilder();
                 __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                 _logger.Debug("{MethodName} is called {Arguments}", 
                     __methodName, 
                     __arguments.ToString());
                 var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                 try
                 {
                     // Removing a delegate takes out its last matching occurrence; removing a
                     // handler that was never added changes nothing.
                     Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                     __stopWatch.Stop();
                     _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                         __methodName, 
                         __stopWatch.ElapsedMilliseconds);
                 }
                 catch(Exception ex)
                 {
                     _logger.Warning("{MethodName} throws {@Exception}", 
                         __methodName, 
                         ex);
                     
                     throw;
                 }       
                 finally
                 {           
                 }    
             }
         }
         /// <summary>
         /// The relay subscribed to the inner object's event. It passes the same eventArgs on to
         /// the wrapper's subscribers. The null-conditional Invoke reads the delegate once, so with
         /// no subscribers it does nothing, and an unsubscribe that happens at the same moment
         /// cannot cause a NullReferenceException.
         /// </summary>
         private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// The wrapped object is taken as object and cast to each interface below. A value that
        /// lacks any one of the six interfaces fails here with InvalidCastException, not later at a
        /// call.
        /// </summary>
        internal CallLoggerForConcurrentProductWithEveryFamilyDataCache(object @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Casting null to an interface succeeds and gives null, so without this guard every
            // field would be null and each member would fail later with a NullReferenceException.
            Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // The logger is stored before the casts, so it is set even though a later cast may
            // throw.
            _logger = logger;
            @__item0 = (IConcurrentDataCache) @__value;
            @__item1 = (IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>) @__value;
            @__item2 = (IConcurrentDataCacheBase) @__value;
            @__item3 = (IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>) @__value;
            @__item4 = (IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>) @__value;
            @__item5 = (IConcurrentSimpleDataCache) @__value;
            // This subscription is the only link between the inner event and the wrapper's event.
            // Because of it, the inner object holds a reference to this wrapper for as long as the
            // subscription lasts, which this class never ends.
            @__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(@Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// GetCacheEntryOrNull method
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            // The explicit non-generic implementation, reached only through an
            // IConcurrentDataCache reference. It logs the same method name as the generic
            // overload, so its log lines look the same as that overload's.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __arguments = new StringBuilder();
            // The instanceId is shown through its ToString; the type name in the text is a fixed
            // literal.
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever the inner call returns, null included, is logged and returned
                // unchanged.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValue = @__item0.GetCacheEntryOrNull(@instanceId);
                __stopWatch.Stop();
                // The return value and elapsed milliseconds go in as template arguments. For
                // example, a call taking 3 ms logs the method name, the entry and 3.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    __methodName, 
                    __returnValue, 
                    __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
         /// <summary>
         /// GetCacheEntryOrNull method
         /// </summary>
         public IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            // The public generic overload, used by callers holding the concrete type or
            // IConcurrentDataCache<IProductWithEveryFamily>. It forwards through __item1.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarding through the generic interface returns the typed entry directly, with
                // no cast needed here.
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> __returnValue = @__item1.GetCacheEntryOrNull(@instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    __methodName, 
                    __returnValue, 
                    __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// ContainsDataEntry method
        /// </summary>
        public System.Boolean ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            // The membership check goes through IConcurrentDataCacheBase (__item2), the same field
            // the DataId getter uses.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.ContainsDataEntry";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The boolean result is logged on each call, so a true or false result is visible
                // per instanceId.
                System.Boolean __returnValue = @__item2.ContainsDataEntry(@instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    __methodName, 
                    __returnValue, 
                    __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// EnsureCacheEntryCreated method
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId @id)
        {
            // The only member that logs its argument as id; the other lookups log instanceId.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The member returns nothing, so the return log below carries only the elapsed
                // time.
                @__item3.EnsureCacheEntryCreated(@id);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                    __methodName, 
                    __stopWatch.ElapsedMilliseconds);
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// PushData method
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId @id, global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily @dataCache)
        {
            // Both arguments go into one string, each followed by a space. An id of 7 gives
            // "...InstanceId id = 7 ...dataCache = X ", where X is the product's ToString.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.PushData";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            // Formatting the product object calls its ToString, which may cost time or throw
            // before the stopwatch starts; such an exception is not caught by the handler below.
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily dataCache = {@dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry returned by the inner cache after the push is passed back to the
                // caller unchanged.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> __returnValue = @__item3.PushData(@id, @dataCache);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    __methodName, 
                    __returnValue, 
                    __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// UpdateData method
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> @entry, global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily @dataCache)
        {
            // The entry and the new data are both appended, so a log line shows which entry was
            // updated and with what.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.UpdateData";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> entry = {@entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily dataCache = {@dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded through __item3, like the other mutating members:
                // EnsureCacheEntryCreated, PushData, both ClearData overloads and
                // ForeachDataBasedOn.
                @__item3.UpdateData(@entry, @dataCache);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                    __methodName, 
                    __stopWatch.ElapsedMilliseconds);
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// ClearData method
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> @entry)
        {
            // This ClearData overload takes an entry. It logs the same method name as the overload
            // that takes an id; only the argument text, "entry =" or "id =", tells the two apart.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.ClearData";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> entry = {@entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from clearing is logged as a Warning and rethrown; the entry is
                // not touched by the wrapper itself.
                @__item3.ClearData(@entry);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                    __methodName, 
                    __stopWatch.ElapsedMilliseconds);
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// ClearData method
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId @id)
        {
            // This ClearData overload takes an id and logs the id's ToString rather than an entry.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.ClearData";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded through the same interface as the entry overload, so both clear paths
                // reach the same object.
                @__item3.ClearData(@id);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                    __methodName, 
                    __stopWatch.ElapsedMilliseconds);
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// ForeachDataBasedOn method
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>> @handler, TCallContext @callContext)
        {
            // The caller's handler and context are passed through unchanged; the wrapper does not
            // wrap the handler, so calls into the handler are not logged.
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.ForeachDataBasedOn";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>> handler = {@handler} ");
            // A type parameter cannot appear in a fixed literal, so the closed type is formatted
            // at run time. For TCallContext = int the text starts with "System.Int32 callContext
            // =".
            __arguments.Append($"{typeof(TCallContext)} callContext = {@callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The inner cache calls the handler. Any time spent in the handler counts toward
                // the logged elapsed time. An exception from the handler passes through here and
                // is logged as thrown by ForeachDataBasedOn.
                @__item3.ForeachDataBasedOn<TCallContext>(@instanceId, @handler, @callContext);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
                    __methodName, 
                    __stopWatch.ElapsedMilliseconds);
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
        /// <summary>
        /// GetOrAddDataCacheEntry method
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            // This is the only member forwarded through IConcurrentDataCacheWithCreation
            // (__item4).
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", 
                __methodName, 
                __arguments.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry from the inner cache is returned as is, whether it was found or newly
                // added. The log does not say which case happened.
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> __returnValue = @__item4.GetOrAddDataCacheEntry(@instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    __methodName, 
                    __returnValue, 
                    __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", 
                    __methodName, 
                    ex);
                
                throw;
            }       
            finally
            {           
            }
        }
         /// <summary>
         /// DataId property
         /// </summary>
         public System.Type DataId
        {
            // A property getter has no arguments, so the builder stays empty and the "is called"
            // line shows an empty argument text.
            get {
                // get_DataId is the name C# gives to this property's getter.
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductWithEveryFamilyDataCache.get_DataId";
                System.Text.StringBuilder __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", 
                    __methodName, 
                    __arguments.ToString());
                var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The Type is read through IConcurrentDataCacheBase (__item2) and logged
                    // through its ToString, which gives the type name.
                    System.Type __returnValue = @__item2.DataId;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                        __methodName, 
                        __returnValue, 
                        __stopWatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch(Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", 
                        __methodName, 
                        ex);
                    
                    throw;
                }       
                finally
                {           
                }
            }
        }        
    }
}
