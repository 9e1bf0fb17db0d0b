/*
 * Wraps a cache object and forwards every member of six cache interfaces to it through LogCall, so
 * each call is logged at debug level with its name and argument text, timed with a stopwatch, and
 * logged again with its elapsed milliseconds (and its result, if it has one). If the call throws,
 * a warning is logged and the exception is rethrown. The constructor casts one target to all six
 * interfaces and keeps each view in its own field. The target's DataCacheEntryRequested event is
 * subscribed once in the constructor and re-raised to handlers registered on this wrapper.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using Prisarix.Common.Logging;


namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// The debugger steps over this wrapper's code, so stepping into a cache call lands in the target's
/// code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCache :
                                                 IConcurrentDataCacheInternal<IReferenceAndAttachedDocumentsRegisterInStampData>,
                                                 IConcurrentDataCacheWithCreation<IReferenceAndAttachedDocumentsRegisterInStampData>,
                                                 IConcurrentDataCache<IReferenceAndAttachedDocumentsRegisterInStampData>,
                                                 IConcurrentDataCacheBase,
                                                 IConcurrentSimpleDataCache,
                                                 IConcurrentDataCache
{
   /// <summary>
   /// Every log entry's method name starts with this constant, the name of the wrapped class,
   /// followed by the member or accessor name, such as ".get_DataId".
   /// </summary>
   private const string TypeName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCache";

   /// <summary>
   /// All six fields reference the same target object through different interfaces; each forwarding
   /// member uses the field whose interface declares the member.
   /// </summary>
   private readonly IConcurrentDataCache _concurrentDataCache;
   private readonly IConcurrentDataCache<IReferenceAndAttachedDocumentsRegisterInStampData> _typedDataCache;
   private readonly IConcurrentDataCacheBase _dataCacheBase;
   private readonly IConcurrentDataCacheInternal<IReferenceAndAttachedDocumentsRegisterInStampData> _internalDataCache;
   private readonly IConcurrentDataCacheWithCreation<IReferenceAndAttachedDocumentsRegisterInStampData> _dataCacheWithCreation;
   private readonly IConcurrentSimpleDataCache _simpleDataCache;
   private readonly ILogger _logger;

   /// <summary>
   /// Holds the handlers subscribed through this wrapper; it is null while none are subscribed, and
   /// OnDataCacheEntryRequested invokes it.
   /// </summary>
   private event InitializeDataCacheEventHandler? DataCacheEntryRequestedHandlers;

   /// <summary>
   /// Implemented explicitly, so handlers are stored on this wrapper rather than passed to the
   /// target; the wrapper itself is the target's subscriber.
   /// </summary>
   event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IReferenceAndAttachedDocumentsRegisterInStampData>.DataCacheEntryRequested
   {
      // Adding a handler is logged like any other call, with the handler's text as its argument.
      add => LogCall(TypeName + ".add_DataCacheEntryRequested",
                     $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
                     () => DataCacheEntryRequestedHandlers += value);
      remove => LogCall(TypeName + ".remove_DataCacheEntryRequested",
                        $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ",
                        () => DataCacheEntryRequestedHandlers -= value);
   }

   /// <summary>
   /// Both arguments must be non-null, and target must implement all six interfaces, or a cast
   /// below throws InvalidCastException before the event is hooked.
   /// </summary>
   internal CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCache(object target, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(target, nameof(target));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      _concurrentDataCache = (IConcurrentDataCache)target;
      _typedDataCache = (IConcurrentDataCache<IReferenceAndAttachedDocumentsRegisterInStampData>)target;
      _dataCacheBase = (IConcurrentDataCacheBase)target;
      _internalDataCache = (IConcurrentDataCacheInternal<IReferenceAndAttachedDocumentsRegisterInStampData>)target;
      _dataCacheWithCreation = (IConcurrentDataCacheWithCreation<IReferenceAndAttachedDocumentsRegisterInStampData>)target;
      _simpleDataCache = (IConcurrentSimpleDataCache)target;
      // Because OnDataCacheEntryRequested reads the handler list each time the event is raised,
      // handlers added to the wrapper after construction still receive the target's requests.
      _internalDataCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
   }

   /// <summary>
   /// A property has no arguments, so an empty argument text is logged.
   /// </summary>
   public Type DataId =>
      LogCall(TypeName + ".get_DataId", string.Empty, () => _dataCacheBase.DataId);

   /// <summary>
   /// Logs under the same name as the typed overload below, so log lines alone do not tell the two
   /// apart.
   /// </summary>
   IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId) =>
      LogCall(TypeName + ".GetCacheEntryOrNull",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
              () => _concurrentDataCache.GetCacheEntryOrNull(instanceId));

   public IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData> GetCacheEntryOrNull(InstanceId instanceId) =>
      LogCall(TypeName + ".GetCacheEntryOrNull",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
              () => _typedDataCache.GetCacheEntryOrNull(instanceId));

   public bool ContainsDataEntry(InstanceId instanceId) =>
      LogCall(TypeName + ".ContainsDataEntry",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
              () => _dataCacheBase.ContainsDataEntry(instanceId));

   public void EnsureCacheEntryCreated(InstanceId id) =>
      LogCall(TypeName + ".EnsureCacheEntryCreated",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
              () => _internalDataCache.EnsureCacheEntryCreated(id));

   /// <summary>
   /// Both arguments are written into one argument text; dataCache appears in the log as its string
   /// form.
   /// </summary>
   public IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData> PushData(InstanceId id, IReferenceAndAttachedDocumentsRegisterInStampData dataCache) =>
      LogCall(TypeName + ".PushData",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} " +
              $"Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData dataCache = {dataCache} ",
              () => _internalDataCache.PushData(id, dataCache));

   public void UpdateData(IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData> entry, IReferenceAndAttachedDocumentsRegisterInStampData dataCache) =>
      LogCall(TypeName + ".UpdateData",
              $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData> entry = {entry} " +
              $"Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData dataCache = {dataCache} ",
              () => _internalDataCache.UpdateData(entry, dataCache));

   public void ClearData(IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData> entry) =>
      LogCall(TypeName + ".ClearData",
              $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData> entry = {entry} ",
              () => _internalDataCache.ClearData(entry));

   /// <summary>
   /// Logs under the same ClearData name as the entry-based overload above.
   /// </summary>
   public void ClearData(InstanceId id) =>
      LogCall(TypeName + ".ClearData",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ",
              () => _internalDataCache.ClearData(id));

   /// <summary>
   /// The type of TCallContext is only known at run time, so typeof supplies it; for an int context
   /// of 5, the text reads "System.Int32 callContext = 5". The target calls handler inside the
   /// timed call, so the logged time includes the handlers' work.
   /// </summary>
   public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId,
                                                Action<TCallContext, IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData>> handler,
                                                TCallContext callContext) =>
      LogCall(TypeName + ".ForeachDataBasedOn",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} " +
              $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData>> handler = {handler} " +
              $"{typeof(TCallContext)} callContext = {callContext} ",
              () => _internalDataCache.ForeachDataBasedOn(instanceId, handler, callContext));

   public IDataCacheEntry<IReferenceAndAttachedDocumentsRegisterInStampData> GetOrAddDataCacheEntry(InstanceId instanceId) =>
      LogCall(TypeName + ".GetOrAddDataCacheEntry",
              $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ",
              () => _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId));

   /// <summary>
   /// Does nothing when no handler is subscribed; an exception from a handler goes back to the
   /// target's raising code and is not logged here.
   /// </summary>
   private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
   {
      DataCacheEntryRequestedHandlers?.Invoke(eventArgs);
   }

   /// <summary>
   /// Used by void members. The first debug line is written before the stopwatch starts, so logging
   /// is not counted in the elapsed time.
   /// </summary>
   private void LogCall(string methodName, string arguments, Action call)
   {
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
      var stopwatch = Stopwatch.StartNew();
      try
      {
         call();
         stopwatch.Stop();
         _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception exception)
      {
         // A bare throw rethrows the same exception with its stack trace kept, so callers see
         // exactly what the target threw.
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         throw;
      }
   }

   /// <summary>
   /// Used by members that return a value, which is logged through its string form.
   /// ElapsedMilliseconds is a whole number, so a call taking 1.7 ms logs as 1.
   /// </summary>
   private TResult LogCall<TResult>(string methodName, string arguments, Func<TResult> call)
   {
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
      var stopwatch = Stopwatch.StartNew();
      try
      {
         var result = call();
         stopwatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
         // The result is returned unchanged, so callers get the same object the target produced.
         return result;
      }
      catch (Exception exception)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
         throw;
      }
   }
}
