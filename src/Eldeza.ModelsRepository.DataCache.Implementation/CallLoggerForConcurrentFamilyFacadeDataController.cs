/*
 * Wraps one object that implements two family-data controller interfaces and logs every call made
 * to it through this proxy. Each method builds its argument text, logs a Debug entry and times the
 * forwarded call. It then logs the result or the elapsed time, or on an exception logs a Warning
 * and rethrows. SynchronizeData forwards through the custom-family interface, and both
 * GetOrAddDataCacheEntry overloads through the facade interface. Unlike the cache proxy, it relays
 * no events.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;
#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{ [InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
  internal sealed class CallLoggerForConcurrentFamilyFacadeDataController : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyFacadeDataController,
                                                                            global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentCustomFamilyDataController
  {
   /// <summary>
   /// Both fields refer to the same object, cast to each interface it must implement.
   /// </summary>
   readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentCustomFamilyDataController __item0;
    /// <summary>
    /// Serves both GetOrAddDataCacheEntry overloads.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyFacadeDataController __item1;
    /// <summary>
    /// Receives every Debug and Warning entry; it is set only after the null guards pass.
    /// </summary>
    readonly global::Prisarix.Common.Logging.ILogger  _logger;
   /// <summary>
   /// Takes the target as object, so the casts below are the only type check. Any object passes
   /// compilation, and a wrong one fails at construction.
   /// </summary>
   internal CallLoggerForConcurrentFamilyFacadeDataController(global::System.Object __value,
                      global::Prisarix.Common.Logging.ILogger  logger)
    {
      // Runs before the casts so a null argument is reported by name.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
       Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
       
      _logger = logger; 
      // Either cast throws InvalidCastException if __value lacks that interface, so construction
      // fails early rather than on first use.
      __item0  = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentCustomFamilyDataController)__value;
      __item1  = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyFacadeDataController)__value;
}
   
/// <summary>
/// Forwards the set unchanged; the controller on the other side does the synchronizing.
/// </summary>
public void SynchronizeData(ConstantSet<global::Eldeza.ModelsRepository.DataProvider.InstanceId> customFamilyDescriptionIds)
   {
   const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataController.SynchronizeData";
    StringBuilder args = new StringBuilder();
    // The set is logged through its ToString, so whether its members appear depends on
    // ConstantSet.
    args.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> customFamilyDescriptionIds = {customFamilyDescriptionIds} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
   // Started after the entry log, so only the forwarded call is timed.
   var stopWatch = Stopwatch.StartNew();
   try
   {
       // Forwarded through the custom-family interface, which declares SynchronizeData.
       __item0.SynchronizeData(customFamilyDescriptionIds);
       stopWatch.Stop();
    // No return value to log, only the elapsed time, measured after the stopwatch stopped.
    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds); 
   }
   catch (Exception exception)
   {
    	_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        // Bare rethrow keeps the original exception and stack trace for the caller.
        throw; 
   }
   }
   
   /// <summary>
   /// Overload keyed by a family description; the overload below is keyed by id and data.
   /// </summary>
   public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.Families.IFamilyDescription optionDescription)
   {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataController.GetOrAddDataCacheEntry";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.Families.IFamilyDescription optionDescription = {optionDescription} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // Forwarded through the facade interface; the wrapped controller decides between
         // returning an existing entry and adding a new one.
         var returnValue = __item1.GetOrAddDataCacheEntry(optionDescription);
           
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
   /// This overload and the one above log the same method name, so only the logged arguments
   /// separate them.
   /// </summary>
   public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId id,
                                                          global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData)
   {
      // Logged under the wrapped controller's type name, not this proxy's.
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyFacadeDataController.GetOrAddDataCacheEntry";
      StringBuilder args = new StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
          args.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
         
      _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
   
      var stopWatch = Stopwatch.StartNew();
      try
      {
         // Both arguments pass through unchanged. The returned entry is logged and then returned
         // as is.
         var returnValue = __item1.GetOrAddDataCacheEntry(id, facadeData);
           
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
}
}
