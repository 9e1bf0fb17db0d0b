/*
 * Wraps one data cache object for reference and attached documents register template entries,
 * logging each call made through its interface members while forwarding the call unchanged. The
 * constructor casts the single inner object to six cache interfaces and keeps each view in its own
 * field, so each member delegates to the view whose interface declares it. Each wrapped member
 * follows the same path. It builds a method name and an argument text and logs them at Debug, then
 * times the inner call with a stopwatch and logs the result and elapsed milliseconds at Debug; if
 * the call throws, it logs the exception at Warning and rethrows. The inner cache's
 * DataCacheEntryRequested event is subscribed once in the constructor and re-raised to the
 * handlers registered on this wrapper.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
  /// <summary>
  /// The debugger steps over these members instead of stopping inside them, so stepping from a
  /// caller goes on into the inner cache's code rather than into the logging steps.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [global::Eldeza.Interceptors.InterceptorProxyClass()]
  sealed class CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache :
    global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>,
    global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>,
    global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>,
    global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
    global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
    global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
  {
    /// <summary>
    /// All six fields hold the same reference, the constructor's argument cast to a different
    /// interface. The field a member uses only decides which interface member is invoked, not which
    /// object receives the call.
    /// </summary>
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> __item1;
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> __item3;
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> __item4;
    readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug and Warning entry written by the members below; it is set once in the
    /// constructor, after the guard calls.
    /// </summary>
    readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Private field-like event that stores the handlers registered on this wrapper through the
    /// explicit interface event below. It is raised only by the forwarding method that the
    /// constructor attaches to the inner cache.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Custom accessors make subscribing and unsubscribing logged and timed like the other members.
    /// The handlers go into the private event above, not into the inner cache.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>.DataCacheEntryRequested
    {
      add
      {
        // nameof returns only the last identifier, so this yields
        // "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache.add_DataCacheEntryRequested",
        // which names the wrapped class rather than this one.
        string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.add_DataCacheEntryRequested";
        var arguments = new System.Text.StringBuilder();
        // The handler is interpolated into the text, so its ToString output is logged; a null
        // handler shows as nothing after "value = ".
        arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
        // The method name and argument text are passed as separate template values. The argument
        // text is therefore built in full on every call, before the logger can decide whether
        // Debug output is enabled.
        _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
        // The stopwatch starts after the entry log is written and stops before the exit log, so
        // the elapsed time covers only the inner step, not the string building or the logging.
        var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          // Goes through the private event's own add accessor. Adding the same handler twice
          // registers it twice, and it then runs twice for each raised event.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
          stopwatchInstance.Stop();
          // The stopwatch is stopped only on success, so elapsed time is logged only for calls
          // that return normally.
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
          // Logs the exception at Warning, and the bare throw then rethrows it with its original
          // stack trace, so callers see the same exception they would get from the inner cache
          // directly.
          _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
          throw;
        }
      }

      remove
      {
        // Same name scheme as the add accessor, ending in remove_DataCacheEntryRequested.
        string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.remove_DataCacheEntryRequested";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
        var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          // Removes the last matching registration of the handler. Removing a handler that was
          // never added leaves the event unchanged and does not throw.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
          stopwatchInstance.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
          throw;
        }
      }
    }

    /// <summary>
    /// Re-raises the inner cache's event with the same event arguments to the handlers registered
    /// on this wrapper. When no handlers are registered, the null-conditional call does nothing.
    /// </summary>
    void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
      => Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);

    /// <summary>
    /// Takes the inner cache as object and casts it to each interface in turn. If the object lacks
    /// any of the six, that cast throws InvalidCastException and construction fails.
    /// </summary>
    internal CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
      // Both guard calls run before any field is set or any cast is attempted.
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
      _logger = logger;
      this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
      this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)__value;
      this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
      this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)__value;
      this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)__value;
      this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
      // From here on, the inner cache's event holds a delegate to this wrapper for as long as the
      // subscription stays. Events the inner cache raised before this line reach no handler of
      // this wrapper.
      this.__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    // Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      // Both GetCacheEntryOrNull overloads log this same method name, so in the log their entries
      // differ only in what is logged as the return value.
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.GetCacheEntryOrNull";
      var arguments = new System.Text.StringBuilder();
      // For this call the argument text is "Eldeza.ModelsRepository.DataProvider.InstanceId
      // instanceId = ", followed by the id's ToString output and a trailing space.
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // This explicit implementation of the non-generic interface is reached only when a caller
        // holds the object as that interface. It uses the non-generic view and returns the untyped
        // entry.
        var __returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
        stopwatchInstance.Stop();
        // The returned entry is passed to the logger as a template value, so how it appears in the
        // log depends on the logger's rendering of that object.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Public overload that returns the typed entry; callers holding the class or the generic
    /// interface reach this one instead of the explicit non-generic one above.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.GetCacheEntryOrNull";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // Uses the generic interface view, whereas the explicit overload above uses the
        // non-generic one.
        var __returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    // Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.ContainsDataEntry";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // Forwards to the base interface view; the Boolean result is logged before it is returned.
        var __returnValue = this.__item2.ContainsDataEntry(instanceId);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// The parameter is named id here, so the argument text reads "... InstanceId id = " rather
    /// than "instanceId = ".
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.EnsureCacheEntryCreated";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // Routed through the internal interface view, the same view used by PushData, UpdateData,
        // both ClearData overloads and ForeachDataBasedOn.
        this.__item3.EnsureCacheEntryCreated(id);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Logs both the id and the pushed data in one argument text, each part ending in a space. It
    /// then returns, and logs, the entry the inner cache gives back.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries dataCache)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.PushData";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
      // The data object is rendered through its ToString, so a long or costly ToString adds to
      // both the log size and the time spent before the stopwatch starts.
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries)} dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var __returnValue = this.__item3.PushData(id, dataCache);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Replaces the data of an existing entry through the internal view. Nothing is returned, so
    /// only the elapsed time is logged on success.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries dataCache)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.UpdateData";
      var arguments = new System.Text.StringBuilder();
      // nameof on the closed generic interface yields only "IDataCacheEntry", so the type argument
      // is appended by hand inside angle brackets to spell out the full generic name.
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)}<{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries)}> entry = {entry} ");
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries)} dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.UpdateData(entry, dataCache);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// There are two ClearData overloads, one taking an entry and one taking an id. Both log a name
    /// ending in ".ClearData", so only the argument text tells them apart in the log.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> entry)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.ClearData";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)}<{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries)}> entry = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.ClearData(entry);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Clears by id instead of by entry; the argument text reads "...InstanceId id = " followed by
    /// the id.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.ClearData";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.ClearData(id);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Passes handler and callContext to the inner cache unchanged. Any work the handler does while
    /// the inner cache runs it counts toward the logged elapsed time. An exception the handler
    /// throws, if not caught inside the inner cache, is logged here as a Warning under
    /// ForeachDataBasedOn.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>> handler, TCallContext callContext)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.ForeachDataBasedOn";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
      // The handler delegate is rendered with its ToString, which for a delegate gives its type
      // name, not the target method.
      arguments.Append($"System.Action<TCallContext, {nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>)}<{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries)}>> handler = {handler} ");
      // typeof(TCallContext) is interpolated through Type.ToString, which gives the closed type
      // name. For example, a context that is the int 5 appears as "System.Int32 callContext = 5 ".
      arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.ForeachDataBasedOn(instanceId, handler, callContext);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodSignature, stopwatchInstance.ElapsedMilliseconds);
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Uses the creation interface view. The returned entry is logged the same way whether it was
    /// found or newly added, because nothing here tells the two cases apart.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.GetOrAddDataCacheEntry";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"{nameof(Eldeza)}.{nameof(global::Eldeza.ModelsRepository)}.{nameof(global::Eldeza.ModelsRepository.DataProvider)}.{nameof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
      var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var __returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
        stopwatchInstance.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
        throw;
      }
    }

    /// <summary>
    /// Each read of this property is logged and timed like a method call, so reading it in a loop
    /// writes two Debug entries per read.
    /// </summary>
    public System.Type DataId
    {
      get
      {
        string methodSignature = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(Documentation)}.{nameof(ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache)}.get_DataId";
        var arguments = new System.Text.StringBuilder();
        // A getter has no arguments, so the builder stays empty and the logged Arguments value is
        // an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", methodSignature, arguments.ToString());
        var stopwatchInstance = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          // Read from the base interface view, the same view that ContainsDataEntry uses.
          var __returnValue = this.__item2.DataId;
          stopwatchInstance.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodSignature, __returnValue, stopwatchInstance.ElapsedMilliseconds);
          return __returnValue;
        }
        catch (System.Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodSignature, ex);
          throw;
        }
      }
    }
  }
}
