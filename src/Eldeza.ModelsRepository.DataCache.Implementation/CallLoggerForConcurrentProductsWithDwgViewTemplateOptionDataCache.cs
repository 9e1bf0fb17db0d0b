/*
 * Wraps one cache object and logs every call made to it through the cache interfaces this class
 * exposes. Each member first logs its arguments at debug level. It then times the forwarded call
 * with a stopwatch and logs the result and elapsed milliseconds; if the call throws, it logs the
 * exception as a warning and rethrows it. The constructor casts the single wrapped object to each
 * interface and keeps each view in its own field, and every member forwards through the view whose
 * interface declares it. The entry-requested event is relayed: the constructor subscribes to the
 * wrapped cache's event and re-raises it to handlers attached to this wrapper, and subscribing and
 * unsubscribing are logged too.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

#pragma warning disable

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using global::Eldeza.Interceptors;
    /// <summary>
    /// DebuggerStepThroughAttribute makes the debugger step over these members, so stepping into a
    /// cache call through this wrapper passes over the logging steps rather than stopping in them.
    /// </summary>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentProductsWithDwgViewTemplateOptionDataCache : IConcurrentDataCacheInternal<IProductsWithDwgViewTemplateOptionData>, IConcurrentDataCacheWithCreation<IProductsWithDwgViewTemplateOptionData>, IConcurrentDataCache<IProductsWithDwgViewTemplateOptionData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        #pragma warning disable
        /// <summary>
        /// All six fields refer to the same object given to the constructor, one per interface.
        /// Calling through the view that declares a member also reaches the wrapped object's
        /// explicit interface implementations, not only its public members.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IProductsWithDwgViewTemplateOptionData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IProductsWithDwgViewTemplateOptionData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IProductsWithDwgViewTemplateOptionData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        #pragma warning restore
        /// <summary>
        /// Used by every member: debug level for calls and returns, warning level for exceptions.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers subscribed through this wrapper. It is a separate list from the
        /// wrapped cache's own event, so handlers attached here are never registered on the wrapped
        /// cache directly; they only run when the relay method below fires.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit accessors give subscribing and unsubscribing the same call, return and
        /// exception logging as the other members; the handler is stored in the private event
        /// above.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithDwgViewTemplateOptionData>.DataCacheEntryRequested
        {
          add
          {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.add_DataCacheEntryRequested";
            var argumentValues = new StringBuilder();
            // string.Format renders the handler with ToString, which for a delegate yields its
            // type name rather than the target method; a null handler renders as empty text.
            argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value", value));
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
              // Adding the same handler twice puts it in the list twice, so it runs twice per
              // raise.
              this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
              stopwatch.Stop();
              _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
              return ;
            }
            catch (Exception ex)
            {
              // On failure the stopwatch is left running and no elapsed time is logged; the bare
              // throw rethrows the original exception with its stack trace intact.
              _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
              throw;
            }
          }
          remove
          {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.remove_DataCacheEntryRequested";
            var argumentValues = new StringBuilder();
            argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value", value));
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
              // Removal takes out the last matching occurrence only; removing a handler that was
              // never added changes nothing.
              this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
              stopwatch.Stop();
              _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
              return ;
            }
            catch (Exception ex)
            {
              _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
              throw;
            }
          }
        }

        /// <summary>
        /// Registered on the wrapped cache by the constructor, this relays each raise of that
        /// cache's event to handlers attached here. With no handlers the raise is ignored, and an
        /// exception from a handler propagates back to the code that raised the wrapped event,
        /// since nothing here catches it.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
          this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Both null checks run before any cast. Each cast throws InvalidCastException if __value
        /// lacks that interface, so the object must implement all six, and a failing cast ends
        /// construction before the event subscription below.
        /// </summary>
        internal CallLoggerForConcurrentProductsWithDwgViewTemplateOptionDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
          global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
          global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
          _logger = logger;
          __item0 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value);
          __item1 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData>)__value);
          __item2 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value);
          __item3 = ((global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData>)__value);
          __item4 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData>)__value);
          __item5 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value);
          // The subscription comes last, after every view is assigned. Through this handler the
          // wrapped cache holds a reference to the wrapper, so the wrapper stays reachable as long
          // as the wrapped cache does; nothing shown here unsubscribes.
          this.__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// Explicit implementation for the non-generic interface, forwarded through __item0 and
        /// returning the untyped entry. It logs the same method name as the typed overload below,
        /// so log lines do not show which of the two was called.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.GetCacheEntryOrNull";
          var argumentValues = new StringBuilder();
          // Each argument is appended as label, " = ", value and a trailing space, so several
          // appended arguments read as one space-separated line. The text is formatted on every
          // call, before the logger is asked to write it.
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId", instanceId));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            var output = this.__item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // The stopwatch starts after the "is called" line and stops before this one, so the
            // elapsed time covers only the forwarded call, not the logging around it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
            return output;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Typed overload, forwarded through __item1, the only member that uses that view.
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.GetCacheEntryOrNull";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId", instanceId));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            var output = this.__item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
            return output;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Forwarded through __item2, the same view the DataId getter reads from.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.ContainsDataEntry";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId", instanceId));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            var output = this.__item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
            return output;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Forwarded through __item3, which also serves PushData, UpdateData, both ClearData
        /// overloads and ForeachDataBasedOn.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.EnsureCacheEntryCreated";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId id", id));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            this.__item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return ;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData dataCache)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.PushData";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId id", id));
          // Arguments are appended in parameter order, so the logged text is the id entry followed
          // by the dataCache entry, each ending with a space.
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData dataCache", dataCache));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            var output = this.__item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
            return output;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Like the other void members, the success line logs only the elapsed time and has no
        /// return value.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> entry, global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData dataCache)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.UpdateData";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> entry", entry));
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData dataCache", dataCache));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            this.__item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return ;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Both ClearData overloads log the same method name; only the argument label, entry here
        /// and id in the overload below, tells them apart in the log.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> entry)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.ClearData";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> entry", entry));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            this.__item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return ;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Takes an InstanceId instead of an entry and forwards through the same __item3 view.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.ClearData";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId id", id));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            this.__item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return ;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// The generic type argument is passed straight through, so the wrapped cache sees the same
        /// TCallContext the caller used.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData>> handler, TCallContext callContext)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.ForeachDataBasedOn";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId", instanceId));
          argumentValues.Append(string.Format("{0} = {1} ", "System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData>> handler", handler));
          // The label is built from typeof(TCallContext) at run time; for example, TCallContext of
          // int with callContext 5 appends "System.Int32 callContext = 5 ".
          argumentValues.Append(string.Format("{0} callContext = {1} ", typeof(TCallContext), callContext));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            // The handler is passed unchanged, so its invocations by the wrapped cache are not
            // logged. An exception the handler throws reaches the catch below only if the wrapped
            // cache lets it escape.
            this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return ;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// Forwarded through __item4, the only member that uses that view.
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithDwgViewTemplateOptionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
          var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.GetOrAddDataCacheEntry";
          var argumentValues = new StringBuilder();
          argumentValues.Append(string.Format("{0} = {1} ", "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId", instanceId));
          _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
          var stopwatch = Stopwatch.StartNew();
          try
          {
            var output = this.__item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
            return output;
          }
          catch (Exception ex)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
          }
        }

        /// <summary>
        /// The getter has no parameters, so the "is called" line logs empty argument text.
        /// </summary>
        public Type DataId
        {
          get
          {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithDwgViewTemplateOptionDataCache.get_DataId";
            var argumentValues = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentValues.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
              // The value is read from the wrapped cache on every access; the wrapper keeps no
              // copy.
              var output = this.__item2.DataId;
              stopwatch.Stop();
              _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output, stopwatch.ElapsedMilliseconds);
              return output;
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
