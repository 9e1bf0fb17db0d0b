/*
 * Wraps one cache object for family-facade data that implements six cache interfaces, and logs
 * every call made to it through this proxy. Each method and the DataId getter follow the same
 * pattern. It builds the argument text, logs a Debug entry, and starts a stopwatch. It then
 * forwards the call through the field cast to the interface that declares the member, and logs the
 * result or the elapsed milliseconds. On an exception it logs a Warning and rethrows. The
 * constructor does the casts once and subscribes a relay to the wrapped cache's
 * DataCacheEntryRequested event, so handlers added on the proxy's own backing event still fire.
 * Add and remove on the proxy only change that backing event.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using System.Collections.Immutable;
using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;
#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{ [InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
  internal sealed class CallLoggerForConcurrentFamilyFacadeDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>,
                                                                       global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>,
                                                                       global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>,
                                                                       global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
                                                                       global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
                                                                       global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
  {
   /// <summary>
   /// Read only by the explicit non-generic GetCacheEntryOrNull, whose result is typed as the
   /// non-generic IDataCacheEntry.
   /// </summary>
   readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    /// <summary>
    /// Read only by the public generic GetCacheEntryOrNull, which returns the entry typed for
    /// IFamilyFacadeData.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> __item1;
    /// <summary>
    /// Serves ContainsDataEntry and the DataId getter.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    /// <summary>
    /// Carries the most traffic: the event relay subscription, EnsureCacheEntryCreated, PushData,
    /// UpdateData, both ClearData overloads and ForeachDataBasedOn.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> __item3;
    /// <summary>
    /// Read only by GetOrAddDataCacheEntry.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> __item4;
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug and Warning entry this proxy writes; it is assigned only after the null
    /// guard passes.
    /// </summary>
    readonly global::Prisarix.Common.Logging.ILogger  _logger;
#region Explicit implementation for event Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>.DataCacheEntryRequested
/// <summary>
/// Private backing event. Handlers added through the proxy are stored here, not on the wrapped
/// cache, which is why the relay handler below is needed.
/// </summary>
event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
/// <summary>
/// The accessors below never forward to the wrapped cache. A handler added here joins the proxy's
/// backing event, and the wrapped cache reaches it only through the relay subscribed in the
/// constructor.
/// </summary>
event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>.DataCacheEntryRequested
{
      
      add
      {
          // The logged name is the wrapped type's name plus the accessor name, not this proxy's
          // class name, so log entries read as calls on the cache itself.
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.add_DataCacheEntryRequested";
          StringBuilder args = new StringBuilder();
            // Interpolating a delegate writes its ToString, which gives the delegate type name
            // rather than the target method. A null value interpolates as empty text.
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
             
            // Logged before the forwarded call, so the entry exists even if the call never
            // returns. The argument string is built on every call, whatever the log level.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            // Started after the entry log, so the measured time excludes the log write.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Adding a null handler leaves the backing event unchanged. Adding the same
                // handler twice makes it run twice per relayed event.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
               
                // Stopped before logging so the elapsed time covers only the forwarded call and
                // not the log write. A failing call logs no elapsed time.
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                // Logged at Warning and passed as a structured object so its details reach the
                // log.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                // Bare rethrow keeps the original stack trace and exception type for the caller.
                throw;
            }
            
            
      }
      remove
      {
          // Mirrors the add accessor in logging, timing and rethrow, with its own accessor name in
          // the log.
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.remove_DataCacheEntryRequested";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added, or null, leaves the backing event
                // unchanged. If the same handler was added twice, one removal takes off only one
                // copy.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
            
            
      }
      
   }
   
   /// <summary>
   /// Subscribed once to the wrapped cache in the constructor. Proxy handlers run synchronously on
   /// whatever thread raised the wrapped event. An exception from one of them propagates back to
   /// the wrapped cache's raising code, not through any logged proxy method.
   /// </summary>
   private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
   {
       // Forwards the wrapped cache's event arguments unchanged. The null check covers the case
       // where nobody has subscribed to the proxy. Relayed events are not logged.
       Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs); 
   }
#endregion
   /// <summary>
   /// __value must implement all six interfaces. Any missing one makes its cast throw
   /// InvalidCastException, so the proxy is never built half-wired.
   /// </summary>
   internal CallLoggerForConcurrentFamilyFacadeDataCache(global::System.Object __value,
                      global::Prisarix.Common.Logging.ILogger  logger)
    {
      // Checked before the casts so a null argument is reported by name rather than surfacing
      // later as a null field.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
       // Both guards run before _logger is set, so a failed guard leaves nothing half-built.
       Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
       
      // Assigned before the casts. If a cast then throws, the constructor fails and no proxy is
      // returned.
      _logger = logger; 
      // Every field refers to the same object. Each member forwards through the field whose
      // interface declares it.
      __item0  = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
      __item1  = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>)__value;
      __item2  = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
      __item3  = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>)__value;
      __item4  = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>)__value;
      __item5  = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
      // Subscribed once, in the constructor, so events raised by the wrapped cache reach handlers
      // attached to this proxy. Without it those handlers would never fire. The delegate keeps a
      // reference to this proxy for as long as the wrapped cache holds it.
      __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
}
   
/// <summary>
/// Explicit implementation for the non-generic interface. It logs the same method name as the
/// generic overload below, so the two can't be told apart in the log.
/// </summary>
global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.GetCacheEntryOrNull";
      StringBuilder args = new StringBuilder();
         // InstanceId is written through its ToString, so the logged form is whatever that type
         // prints.
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // Forwarded through the non-generic interface. The wrapped cache decides which entry, or
         // null, comes back.
         var returnValue = __item0.GetCacheEntryOrNull(instanceId);
           
         stopWatch.Stop();
         // The wrapped cache may return null here; that value is logged and returned as is.
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
            return returnValue;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         
         throw; 
      }
   }
   
   /// <summary>
   /// Public generic overload reached from the class type or from
   /// IConcurrentDataCache&lt;IFamilyFacadeData&gt;. It mirrors the explicit overload above except
   /// that it forwards through __item1.
   /// </summary>
   public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.GetCacheEntryOrNull";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // A null result is passed back unchanged, as in the non-generic overload.
         var returnValue = __item1.GetCacheEntryOrNull(instanceId);
           
         stopWatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
            return returnValue;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         
         throw; 
      }
   }
   
   /// <summary>
   /// Forwards through the base interface. Both true and false are logged as the return value
   /// before being returned.
   /// </summary>
   public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.ContainsDataEntry";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // The answer comes entirely from the wrapped cache; the proxy keeps no entries of its
         // own.
         var returnValue = __item2.ContainsDataEntry(instanceId);
           
         stopWatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
            return returnValue;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         
         throw; 
      }
   }
   
    /// <summary>
    /// Returns nothing, so the success entry logs only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.EnsureCacheEntryCreated";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Forwarded through the internal interface, which declares
                // EnsureCacheEntryCreated.
                __item3.EnsureCacheEntryCreated(id);
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
    }
    
/// <summary>
/// Both the id and the data are written into the argument text before the push, so the data's
/// ToString runs even if PushData then throws.
/// </summary>
public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id,global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData dataCache)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.PushData";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
          args.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData dataCache = {dataCache} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // The returned entry is logged through its ToString before being returned.
         var returnValue = __item3.PushData(id, dataCache);
           
         stopWatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
            return returnValue;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         
         throw; 
      }
   }
   
      /// <summary>
      /// Logs the entry and the new data as text, then forwards both unchanged to the wrapped
      /// cache.
      /// </summary>
      public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> entry, global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData dataCache)
    {
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.UpdateData";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> entry = {entry} ");
            args.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData dataCache = {dataCache} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Any validation of the entry, such as whether it belongs to this cache, happens
                // in the wrapped cache, not here.
                __item3.UpdateData(entry, dataCache);
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
    }
    /// <summary>
    /// Overload that clears by entry; the overload below clears by id, and both forward through
    /// __item3.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> entry)
    {
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.ClearData";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> entry = {entry} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
    }
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
          // Both ClearData overloads log the same method name; only the logged argument text tells
          // them apart.
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.ClearData";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Forwarded by id; whatever the wrapped cache does when no entry exists for it is
                // passed straight through.
                __item3.ClearData(id);
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
    }
    /// <summary>
    /// Generic pass-through: the handler and callContext go to the wrapped cache unchanged, with
    /// TCallContext given explicitly.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId,System.Action<TCallContext,global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>> handler,TCallContext callContext)
    {
          const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.ForeachDataBasedOn";
          StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
// The handler is written through its ToString, which yields the delegate type name.
args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>> handler = {handler} ");
// The type name is taken from typeof at run time because the generic argument is not fixed in the
// source.
args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
             
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
       
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The handler runs inside the wrapped call. Its time counts toward the logged
                // elapsed time, and an exception it throws is logged as thrown by this method.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
               
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",  methodName,  stopWatch.ElapsedMilliseconds); 
                
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                 
                throw;
            }
    }
    /// <summary>
    /// Forwards through the creation interface. The logged return value is the entry the wrapped
    /// cache produced or found.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.GetOrAddDataCacheEntry";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
           
         stopWatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
            return returnValue;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         
         throw; 
      }
   }
 /// <summary>
 /// Read-only property. Its getter is wrapped with the same logging and timing as the methods.
 /// </summary>
 public global::System.Type DataId
 {
    get
    {
         // Uses the getter's metadata name get_DataId, matching the add_ and remove_ names of the
         // event accessors.
         const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataCache.get_DataId";
         StringBuilder args = new StringBuilder();
         // Property getters take no arguments, so an empty argument string is logged.
         _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopWatch = Stopwatch.StartNew();
         try
         {
            // Read through the base interface, which declares DataId.
            var returnValue = __item2.DataId;
               stopWatch.Stop();
            // The returned Type is logged through its ToString, which gives its full type name.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds); 
              return returnValue;
         }
         catch (Exception exception)
         {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Bare rethrow, as in the methods, so callers see the wrapped cache's own exception.
            throw; 
         }
    }
 }
}
}
