/*
 * Wraps a product-of-product-instance data cache and its view-cache synchronizer, so that each
 * call is written to a logger with its arguments, result and duration and then passed unchanged to
 * the wrapped object. The first class receives one object and keeps it cast to six cache
 * interfaces, and each member goes through the interface that declares it. It also relays the
 * wrapped cache's DataCacheEntryRequested event to its own subscribers. The second class does the
 * same for the single synchronizer operation. Each wrapped call builds an argument text, logs a
 * Debug entry, times the inner call with a Stopwatch, then logs the elapsed milliseconds, or logs
 * a Warning and rethrows.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

#pragma warning disable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Logging wrapper over one cache object; DebuggerStepThrough makes the debugger step over
    /// these forwarding members and land directly in the wrapped implementation.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
	[global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductOfProductInstanceCache
        : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>
    {
      /// <summary>
      /// These six fields all reference the same object passed to the constructor, each typed as a
      /// different interface so that members can be called through the interface that declares
      /// them.
      /// </summary>
      private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
      private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> __item1;
      private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
      private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> __item3;
      private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> __item4;
      private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
      private readonly global::Prisarix.Common.Logging.ILogger _logger;

      /// <summary>
      /// Holds the subscribers added through this wrapper's explicit event; it is separate from the
      /// wrapped cache's own event list and is filled only through the accessors below.
      /// </summary>
      private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

      /// <summary>
      /// Subscriptions made on the wrapper land on the private event above, not on the wrapped
      /// cache; they still receive the wrapped cache's raises because the constructor relays them.
      /// </summary>
      event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>.DataCacheEntryRequested
      {
        add
        {
          // The logged name uses the wrapped cache type rather than this wrapper's name, so log
          // entries read as if they came from the cache itself.
          string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.add_DataCacheEntryRequested";
          StringBuilder argumentsBuilder = new StringBuilder();
          // A delegate's ToString gives its type name, and a null value interpolates as empty
          // text, so the entry ends with "value = " followed by nothing.
          argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

          _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
          // The stopwatch starts after the "is called" entry and stops before the "returns" entry,
          // so the elapsed time covers only the subscription itself and not the logging.
          var sw = Stopwatch.StartNew();
          try
          {
            // Adding a null handler to a field-like event leaves the invocation list unchanged, so
            // a null value is accepted here without error.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
          }
          catch (Exception e)
          {
            // The warning carries the exception object but no elapsed time, because only the
            // success path reads the stopwatch.
            _logger.Warning("{MethodName} throws {@Exception}", betType, e);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the wrapped failure unchanged.
            throw;
          }
        }

        remove
        {
          string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.remove_DataCacheEntryRequested";
          StringBuilder argumentsBuilder = new StringBuilder();
          argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

          _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
          var sw = Stopwatch.StartNew();
          try
          {
            // Removing a handler that was never added leaves the invocation list unchanged.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
            sw.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
          }
          catch (Exception e)
          {
            _logger.Warning("{MethodName} throws {@Exception}", betType, e);
            throw;
          }
        }
      }

      /// <summary>
      /// Handler attached to the wrapped cache's event in the constructor; it forwards each raised
      /// argument object as-is to whoever subscribed on the wrapper.
      /// </summary>
      private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
      {
        // The null-conditional call makes a raise with no wrapper subscribers a no-op instead of a
        // NullReferenceException.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
      }

      /// <summary>
      /// Accepts an untyped object so a single instance can be stored under all six interfaces; the
      /// logger is kept for every wrapped call.
      /// </summary>
      internal CallLoggerForConcurrentProductOfProductInstanceCache(object __value, ILogger logger)
      {
        // Both null checks run before any cast or assignment, so a null argument is rejected
        // before the object is used.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        // Each cast throws InvalidCastException when the object lacks that interface, so
        // construction succeeds only if the object implements all six.
        this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>)__value;
        this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>)__value;
        this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>)__value;
        this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        
        // Subscribing here gives the wrapped cache a delegate that references this wrapper, so the
        // cache keeps the wrapper reachable for as long as it holds that handler.
        this.__item3.DataCacheEntryRequested += this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        
      }

      /// <summary>
      /// Explicit non-generic implementation routed through the non-generic interface field; it
      /// logs under the same method name as the generic overload below, so log entries cannot tell
      /// the two apart.
      /// </summary>
      global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.GetCacheEntryOrNull";
        StringBuilder argumentsBuilder = new StringBuilder();
        // The id is formatted with its ToString; for an id that prints as 42, the argument text
        // becomes "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = 42 ".
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          var result = this.__item0.GetCacheEntryOrNull(instanceId);
          sw.Stop();
          // The returned entry is logged through the template; a null result, meaning no entry was
          // found, still produces this Debug entry.
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Generic overload used by callers holding the wrapper as the typed cache; it goes through
      /// the typed field rather than the non-generic one.
      /// </summary>
      public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.GetCacheEntryOrNull";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          var result = this.__item1.GetCacheEntryOrNull(instanceId);
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Routed through the base-interface field; the boolean result is logged before it is
      /// returned.
      /// </summary>
      public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.ContainsDataEntry";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          var result = this.__item2.ContainsDataEntry(instanceId);
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Returns nothing, so the success entry logs only the elapsed time and no return value.
      /// </summary>
      public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.EnsureCacheEntryCreated";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item3.EnsureCacheEntryCreated(id);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Both arguments are appended in parameter order, each ending with a space; with id 7 and
      /// data printing as P, the text reads "... id = 7 ... dataCache = P ".
      /// </summary>
      public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance dataCache)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.PushData";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          // The entry returned by the wrapped cache is passed back to the caller unchanged after
          // it is logged.
          var result = this.__item3.PushData(id, dataCache);
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Forwards the entry and the new data together in one call through the internal-interface
      /// field, logging both with their ToString output.
      /// </summary>
      public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> entry, global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance dataCache)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.UpdateData";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> entry = {entry} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item3.UpdateData(entry, dataCache);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// This overload and the one taking an id log the same method name; only the argument text,
      /// which names either entry or id, shows which was called.
      /// </summary>
      public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> entry)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.ClearData";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> entry = {entry} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item3.ClearData(entry);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.ClearData";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item3.ClearData(id);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// The handler runs inside the wrapped call, so the logged elapsed time includes every
      /// handler invocation, and an exception thrown by the handler is logged here as a Warning.
      /// </summary>
      public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>> handler, TCallContext callContext)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.ForeachDataBasedOn";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        argumentsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance>> handler = {handler} ");
        // typeof of the type argument prints its full name; with TCallContext as int and a context
        // of 5, this appends "System.Int32 callContext = 5 ".
        argumentsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item3.ForeachDataBasedOn(instanceId, handler, callContext);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Routed through the creation-interface field; the entry it returns, whether found or newly
      /// added, is logged and returned.
      /// </summary>
      public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer.IProductOfProductInstance> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.GetOrAddDataCacheEntry";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          var result = this.__item4.GetOrAddDataCacheEntry(instanceId);
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

      /// <summary>
      /// Property getter wrapped like a method, so every read of DataId produces its own log
      /// entries.
      /// </summary>
      public global::System.Type DataId
      {
        get
        {
          string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCache.get_DataId";
          // The getter takes no arguments, so the builder stays empty and the "is called" entry
          // carries empty argument text.
          StringBuilder argumentsBuilder = new StringBuilder();

          _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
          var sw = Stopwatch.StartNew();
          try
          {
            // Read through the base-interface field; the returned Type is logged with its
            // ToString, which is its full type name.
            var result = this.__item2.DataId;
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", betType, result, sw.ElapsedMilliseconds);
            return result;
          }
          catch (Exception e)
          {
            _logger.Warning("{MethodName} throws {@Exception}", betType, e);
            throw;
          }
        }
      }

  }

  /// <summary>
  /// Logging wrapper for a view-cache synchronizer; it follows the same log-time-rethrow pattern as
  /// the cache wrapper but stores a single typed reference.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThrough]
	[global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductOfProductInstanceCacheSynchronizer
        : global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer
    {
      /// <summary>
      /// The wrapped synchronizer; because the constructor parameter is already typed, no cast is
      /// needed and a wrong type is rejected by the compiler instead of at run time.
      /// </summary>
      private readonly global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __item0;
      private readonly global::Prisarix.Common.Logging.ILogger _logger;

      /// <summary>
      /// Null checks run before the assignment, so a constructed wrapper always holds a non-null
      /// synchronizer and logger.
      /// </summary>
      internal CallLoggerForConcurrentProductOfProductInstanceCacheSynchronizer(global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __value, ILogger logger)
      {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        this.__item0 = __value;
        
      }

      /// <summary>
      /// Forwards the view id list to the synchronizer; the list is formatted with its own ToString
      /// in the argument text, and the list itself is passed on as received.
      /// </summary>
      public void EnsureCacheCreated(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
      {
        string betType = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductOfProductInstanceCacheSynchronizer.EnsureCacheCreated";
        StringBuilder argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");

        _logger.Debug("{MethodName} is called {Arguments}", betType, argumentsBuilder.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
          this.__item0.EnsureCacheCreated(viewIds);
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", betType, sw.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
          // A failure inside the synchronizer is logged with its exception and then rethrown, so
          // the caller sees the same exception it would see without the wrapper.
          _logger.Warning("{MethodName} throws {@Exception}", betType, e);
          throw;
        }
      }

  }

}
#pragma warning restore
