/*
 * Wraps a single cache object in a logging proxy that forwards every call unchanged and records
 * it. The constructor casts that object to six cache interfaces and keeps each view in its own
 * field. Each member follows the same order: it builds a method name and argument text, logs the
 * call at Debug, times the forwarded call with a Stopwatch, then logs the return value and elapsed
 * milliseconds. If the call throws, it logs a Warning and rethrows. The DataCacheEntryRequested
 * event is relayed: the constructor subscribes to the wrapped object's event, and the proxy raises
 * its own private event for its subscribers.
 */
#nullable enable

using System;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping in goes
/// straight to the wrapped cache's code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductInstanceGuiDescriptorDataCache : IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor>, IConcurrentDataCacheWithCreation<IProductInstanceGuiDescriptor>, IConcurrentDataCache<IProductInstanceGuiDescriptor>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
  /// <summary>
  /// All six interface fields refer to the same object passed to the constructor. Each is set from
  /// a cast that either succeeds or throws, so none is null once construction has finished.
  /// </summary>
  private readonly IConcurrentDataCache __item0;
  private readonly IConcurrentDataCache<IProductInstanceGuiDescriptor> __item1;
  private readonly IConcurrentDataCacheBase __item2;
  private readonly IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor> __item3;
  private readonly IConcurrentDataCacheWithCreation<IProductInstanceGuiDescriptor> __item4;
  private readonly IConcurrentSimpleDataCache __item5;
  /// <summary>
  /// The sink for every call, return and exception entry. It is never null because the constructor
  /// guards it.
  /// </summary>
  private readonly ILogger _logger;

/// <inheritdoc/>
event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor>.DataCacheEntryRequested
{
  // Subscribing to the proxy does not touch the wrapped cache; it only adds the handler to the
  // private relay event below. That event is raised whenever the wrapped cache raises its own.
  add
  {
    // nameof yields only simple names, so this becomes
    // "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceGuiDescriptorDataCache.add_DataCacheEntryRequested".
    // Log entries name the wrapped class, not this proxy.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.add_{nameof(IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor>.DataCacheEntryRequested)}";

    {
      // The argument text is built before the Debug call on every invocation. A null handler
      // interpolates as empty text, so the entry reads "value = ".
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      // Timing starts only after the call has been logged, so the elapsed time covers just the
      // forwarded operation.
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
        // Combining with a null handler leaves the invocation list unchanged. A C# field-like
        // event updates its delegate atomically, so concurrent adds do not lose handlers.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
        stopWatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        // On failure the stopwatch is never stopped and no elapsed time is logged; only the
        // exception is recorded.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        // A bare throw rethrows the original exception with its stack trace intact, so callers see
        // the wrapped cache's failure unchanged.
        throw;
      }
    }
  }

  // Mirrors the add accessor and removes the handler from the relay event only. The subscription
  // on the wrapped cache made in the constructor stays in place.
  remove
  {
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.remove_{nameof(IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor>.DataCacheEntryRequested)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
        // Removing a handler that was never added, or a null one, leaves the list unchanged and
        // does not throw.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
        stopWatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }
}

/// <summary>
/// This backing event holds the proxy's own subscribers. Outside code reaches it only through the
/// explicit interface accessors above, and the relay method below raises it.
/// </summary>
private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

/// <summary>
/// The constructor subscribes this method to the wrapped cache's event, so each event raised there
/// is passed on to this proxy's subscribers.
/// </summary>
private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
{
  // The same event-args object is handed on unchanged. With no subscribers nothing is invoked, and
  // an exception from a subscriber propagates back into the wrapped cache's raise without being
  // logged here.
  Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
}

    /// <summary>
    /// Initializes a new instance of the <see cref="CallLoggerForConcurrentProductInstanceGuiDescriptorDataCache" /> class.
    /// </summary>
    /// <param name="__value">The object that shall be intercepted.</param>
    /// <param name="logger">The logger for method call logging.</param>
    /// <exception cref="System.ArgumentNullException">The is thrown if any argument is null.</exception>
    internal CallLoggerForConcurrentProductInstanceGuiDescriptorDataCache(object __value, ILogger logger)
    {
      // Null checks come first, so a null argument fails with ArgumentNullException rather than
      // leaving null fields behind.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      // A cast fails with InvalidCastException at the first interface the object lacks.
      // Construction therefore succeeds only for an object that implements all six interfaces.
      __item0 = (IConcurrentDataCache)__value;
      __item1 = (IConcurrentDataCache<IProductInstanceGuiDescriptor>)__value;
      __item2 = (IConcurrentDataCacheBase)__value;
      __item3 = (IConcurrentDataCacheInternal<IProductInstanceGuiDescriptor>)__value;
      __item4 = (IConcurrentDataCacheWithCreation<IProductInstanceGuiDescriptor>)__value;
      // This view is not read by any member shown, but the cast still requires the wrapped object
      // to implement IConcurrentSimpleDataCache.
      __item5 = (IConcurrentSimpleDataCache)__value;
      // Subscribing last means it happens only after every cast has succeeded. From here on the
      // wrapped cache holds a delegate to this proxy.
      __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
      }

  /// <inheritdoc/>
  IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // Both GetCacheEntryOrNull implementations log the same method name. Their entries differ only
    // in the returned value.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(GetCacheEntryOrNull)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      // This assert checks the field set by the constructor's cast. It holds for any instance
      // whose construction completed.
      System.Diagnostics.Debug.Assert(
        __item0 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.IConcurrentDataCache interface."
      );

      // The explicit non-generic interface member forwards through the IConcurrentDataCache view
      // and returns the non-generic entry type.
      var retVal = __item0.GetCacheEntryOrNull(instanceId);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public IDataCacheEntry<IProductInstanceGuiDescriptor> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // The public generic overload shares the log name with the explicit one above. It forwards
    // through the generic interface view instead.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(GetCacheEntryOrNull)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item1 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.IConcurrentDataCache{{T}} interface."
      );

      // The result, which may be null, is returned exactly as received; the Debug entry then shows
      // an empty ReturnValue.
      var retVal = __item1.GetCacheEntryOrNull(instanceId);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // Answers whether the cache holds an entry for the id by forwarding to the base-interface
    // view.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(ContainsDataEntry)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item2 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase interface."
      );

      // The bool is logged and returned unchanged, so logging does not change what the caller
      // sees.
      var retVal = __item2.ContainsDataEntry(instanceId);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }


  /// <inheritdoc/>
  public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    // Forwards through the internal-interface view, which also serves PushData, UpdateData and
    // both ClearData overloads.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(EnsureCacheEntryCreated)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // No value comes back, so the success entry has only the elapsed time.
      __item3.EnsureCacheEntryCreated(id);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns for {ElapsedTime} ms",
        methodName,
        stopWatch.ElapsedMilliseconds
      );
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public IDataCacheEntry<IProductInstanceGuiDescriptor> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, IProductInstanceGuiDescriptor dataCache)
  {
    // Adds data for an id by forwarding the id and payload and returning the entry the wrapped
    // cache gives back.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(PushData)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
      // The payload is logged through its ToString, so the Arguments text is only as detailed as
      // that implementation.
      builder.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor {nameof(dataCache)} = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // The returned entry comes straight from the wrapped cache and is not wrapped or copied
      // here.
      var retVal = __item3.PushData(id, dataCache);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public void UpdateData(IDataCacheEntry<IProductInstanceGuiDescriptor> entry, IProductInstanceGuiDescriptor dataCache)
  {
    // The caller supplies both the entry and the new data, and the wrapped cache applies them. The
    // proxy only logs and times the call.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(UpdateData)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor> {nameof(entry)} = {entry} ");
      builder.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor {nameof(dataCache)} = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // The entry's own ToString result goes into the logged argument text above, not any identity
      // this proxy assigns.
      __item3.UpdateData(entry, dataCache);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns for {ElapsedTime} ms",
        methodName,
        stopWatch.ElapsedMilliseconds
      );
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public void ClearData(IDataCacheEntry<IProductInstanceGuiDescriptor> entry)
  {
    // This overload clears by entry, and the one below clears by id. Both log under the same
    // method name.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(ClearData)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor> {nameof(entry)} = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // The entry object is passed through as received.
      __item3.ClearData(entry);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns for {ElapsedTime} ms",
        methodName,
        stopWatch.ElapsedMilliseconds
      );
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
  {
    // The id-based overload logs "id = {id}", which tells it apart from the entry-based overload
    // in the Arguments text.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(ClearData)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // Forwards the id unchanged. Any exception, for example for an unknown id, is logged as a
      // Warning and rethrown.
      __item3.ClearData(id);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns for {ElapsedTime} ms",
        methodName,
        stopWatch.ElapsedMilliseconds
      );
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<IProductInstanceGuiDescriptor>> handler, TCallContext callContext)
  {
    // The handler and call context go to the wrapped cache unwrapped, so handler invocations
    // themselves are not logged by this proxy.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(ForeachDataBasedOn)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
      builder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor>> {nameof(handler)} = {handler} ");
      // typeof(TCallContext) prints the full type name. For example, TCallContext of int gives
      // "System.Int32 callContext = 5".
      builder.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item3 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{{T}} interface."
      );

      // If the wrapped cache invokes the handler during this call, the handler's run time is
      // counted in the logged elapsed milliseconds.
      __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns for {ElapsedTime} ms",
        methodName,
        stopWatch.ElapsedMilliseconds
      );
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public IDataCacheEntry<IProductInstanceGuiDescriptor> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
  {
    // Forwards through the creation-interface view, the only member that uses that field.
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.{nameof(GetOrAddDataCacheEntry)}";

    {
      StringBuilder builder = new StringBuilder();
      //parameters
      builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item4 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation{{T}} interface."
      );

      // The entry is returned as received from the wrapped cache, whether it was found or newly
      // added there.
      var retVal = __item4.GetOrAddDataCacheEntry(instanceId);
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
      }
      catch (Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
  }

  /// <inheritdoc/>
  public System.Type DataId
  {
    get
    {
    // Property getters log under a "get_" prefix, for example
    // "...ConcurrentProductInstanceGuiDescriptorDataCache.get_DataId".
    string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentProductInstanceGuiDescriptorDataCache)}.get_{nameof(DataId)}";

    {
      // The getter takes no parameters, so the builder stays empty and the call entry logs empty
      // Arguments text.
      StringBuilder builder = new StringBuilder();
      //parameters
      _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
      Stopwatch stopWatch = Stopwatch.StartNew();
      try
      {
      System.Diagnostics.Debug.Assert(
        __item2 != null,
        $"The intecepted object does not implements an $Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase interface."
      );

      // Each property read is forwarded to the wrapped cache and logged; the value is not cached
      // here.
      var retVal = __item2.DataId;
      stopWatch.Stop();
      _logger.Debug(
        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
        methodName,
        retVal,
        stopWatch.ElapsedMilliseconds
      );
      return retVal;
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

} // namespace Eldeza.ModelsRepository.DataCache.Implementation
