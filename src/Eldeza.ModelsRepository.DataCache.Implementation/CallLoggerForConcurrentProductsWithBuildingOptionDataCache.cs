/*
 * Logs and times each call made through the cache interfaces of one wrapped object, which the
 * constructor casts to six interface views kept in the __item fields. Each member writes a Debug
 * entry with a fixed method name and its formatted arguments, times the forwarded call with a
 * Stopwatch, then writes a second Debug entry with any return value and the elapsed milliseconds.
 * A failing call is logged as a Warning and rethrown. The entry-requested event is relayed: the
 * constructor subscribes to the wrapped object's event, and that handler raises this class's
 * private event for subscribers added through the wrapper.
 */
#nullable enable
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  /// <summary>
  /// DebuggerStepThrough keeps the debugger from stopping inside these members when stepping, so
  /// the logging layer does not interrupt stepping through cache calls.
  /// </summary>
  [Eldeza.Interceptors.InterceptorProxyClass]
  [System.Diagnostics.DebuggerStepThrough]
  internal sealed class CallLoggerForConcurrentProductsWithBuildingOptionDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>
  {
    //======================================================================================
    internal CallLoggerForConcurrentProductsWithBuildingOptionDataCache(System.Object __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Both arguments are checked before anything is stored. Because __value is typed as Object,
      // only the casts that follow show whether it fits.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      // These are explicit casts, so if __value lacks any one of the six interfaces, the
      // constructor throws InvalidCastException and no wrapper is made. All six fields reference
      // the same object. Keeping separate fields lets each member call through the interface that
      // declares it, including members the wrapped class implements explicitly.
      __item0 = ((Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value);
      __item1 = ((Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>)__value);
      __item2 = ((Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value);
      __item3 = ((Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>)__value);
      __item4 = ((Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>)__value);
      __item5 = ((Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value);
      _logger = logger;
      // This subscription is made once and is not removed anywhere in this class. The delegate
      // refers to this wrapper, so the wrapped object keeps a reference back to it for as long as
      // it holds the subscription. Handlers added through the wrapper are not attached to the
      // wrapped object; they are reached only through this relay.
      __item3.DataCacheEntryRequested += 
      new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }
    //--------------------------------------------------------------------------------------
    private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// The event is implemented explicitly. Its add and remove change only the private event
    /// declared above, so the wrapped object's notifications reach those handlers solely through
    /// the relay method further down.
    /// </summary>
    event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>.DataCacheEntryRequested
    {
      add 
      {
        // The logged name uses the wrapped class's name rather than this class's, so log lines
        // read as calls on the cache itself.
        var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.add_DataCacheEntryRequested";
        System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
        // A delegate formats as its type name, not its target method. Add and remove entries
        // therefore identify only the handler type, and a null value formats as nothing.
        __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
        // The stopwatch is started after the first log entry, so only the forwarded operation is
        // timed and the logging is not.
        System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          // A field-like event combines delegates. Adding the same handler twice makes it run
          // twice per notification, and each remove takes off one occurrence.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
          // Only the exception is logged on this path; the elapsed time is not reported. The bare
          // throw keeps the original stack trace for the caller.
          _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
          throw;
        }
      }
      remove 
      {
        var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.remove_DataCacheEntryRequested";
        System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
        __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
        System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          // Removing a handler that was never added leaves the event unchanged and raises no
          // error.
          Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
          _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
          throw;
        }
      }
    }
    //--------------------------------------------------------------------------------------
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
      // This method is the relay target for the wrapped object's event. It passes the same event
      // args to the handlers added through the wrapper, and the null-conditional invoke skips the
      // call when there are none. The relay itself is neither logged nor timed.
      Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    //--------------------------------------------------------------------------------------
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      // This is the explicit IConcurrentDataCache member. A caller holding that interface gets the
      // non-generic entry from __item0, while the public overload below returns the generic entry
      // through __item1. Both log the same method name, so their lines look alike.
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.GetCacheEntryOrNull";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      // Arguments are formatted into the builder on every call, even when Debug output is off,
      // because the string is built before _logger.Debug is called.
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValue = __item0.GetCacheEntryOrNull(instanceId);
        __stopwatch.Stop();
        // ElapsedMilliseconds is a whole-millisecond count, so a lookup that takes 0.4 ms is
        // logged as 0.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.GetCacheEntryOrNull";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __returnValue = __item1.GetCacheEntryOrNull(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.ContainsDataEntry";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // ContainsDataEntry and the DataId property are reached through __item2, the
        // IConcurrentDataCacheBase view.
        bool __returnValue = __item2.ContainsDataEntry(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.EnsureCacheEntryCreated";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
        // ForeachDataBasedOn are all forwarded through __item3, the internal interface view.
        __item3.EnsureCacheEntryCreated(id);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData dataCache)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.PushData";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      // Each parameter appends its own "type name = value " part. With two arguments, the logged
      // Arguments text holds both parts in parameter order, separated by the trailing space.
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __returnValue = __item3.PushData(id,dataCache);
        __stopwatch.Stop();
        // The return value is only formatted into the log entry. The caller receives exactly the
        // entry the wrapped cache returned.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> entry, Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData dataCache)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.UpdateData";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> entry = {entry} ");
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        __item3.UpdateData(entry,dataCache);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> entry)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.ClearData";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> entry = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // The two ClearData overloads log the same method name. Their argument text, an entry here
        // and an InstanceId below, is what tells them apart.
        __item3.ClearData(entry);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.ClearData";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        __item3.ClearData(id);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>> handler, TCallContext callContext)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.ForeachDataBasedOn";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      __argumentsInformation.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData>> handler = {handler} ");
      // The runtime type of TCallContext is written instead of a fixed type name. With
      // TCallContext as int and callContext as 5, this part reads "System.Int32 callContext = 5 ".
      __argumentsInformation.Append($"{typeof(TCallContext)} callContext = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // If the wrapped cache calls handler during this call, the logged time includes the
        // handler's work. Any exception the handler throws is then logged here as a Warning before
        // it propagates.
        __item3.ForeachDataBasedOn(instanceId,handler,callContext);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.GetOrAddDataCacheEntry";
      System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
      __argumentsInformation.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
      System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // GetOrAddDataCacheEntry is called through __item4, the IConcurrentDataCacheWithCreation
        // view.
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch(Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
        throw;
      }
    }
    //--------------------------------------------------------------------------------------
    public System.Type DataId
    {
      get
      {
        var  __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithBuildingOptionDataCache.get_DataId";
        System.Text.StringBuilder __argumentsInformation = new System.Text.StringBuilder();
        // A getter has no arguments, so nothing is appended and the first entry carries only the
        // method name and an empty argument text.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsInformation.ToString());
        System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          System.Type __returnValue = __item2.DataId;
          __stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
          return __returnValue;
        }
        catch(Exception exception)
        {
          _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
          throw;
        }
      }
    }
    //--------------------------------------------------------------------------------------
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    /// <summary>
    /// __item1 is the generic view used by the public GetCacheEntryOrNull. Like __item0 and the
    /// fields below, it holds the same object the constructor received as __value.
    /// </summary>
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __item1;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __item3;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.IProductsWithBuildingOptionData> __item4;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// This logger receives every entry written by this class. It is supplied alongside the wrapped
    /// object and checked in the constructor.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    //======================================================================================
  }
}
