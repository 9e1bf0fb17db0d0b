using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  [global::Eldeza.Interceptors.InterceptorProxyClass]
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  internal sealed class CallLoggerForConcurrentDeprecatedProductDataCache : IConcurrentDataCacheInternal<DeprecatedProductData>, IConcurrentDataCacheWithCreation<DeprecatedProductData>, IConcurrentDataCache<DeprecatedProductData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
  {
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> __item3;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> __item4;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData>.DataCacheEntryRequested
    {
      add
      {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.add_DataCacheEntryRequested";
        var sb = new global::System.Text.StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
          this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
      
      remove
      {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.remove_DataCacheEntryRequested";
        var sb = new global::System.Text.StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
          this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
          sw.Stop();
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }
    
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
      this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    
    internal CallLoggerForConcurrentDeprecatedProductDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
      __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData>)__value;
      __item2 = (IConcurrentDataCacheBase)__value;
      __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData>)__value;
      __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData>)__value;
      __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
      __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }
    
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.GetCacheEntryOrNull";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item0.@GetCacheEntryOrNull(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.GetCacheEntryOrNull";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item1.@GetCacheEntryOrNull(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.ContainsDataEntry";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item2.@ContainsDataEntry(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.EnsureCacheEntryCreated";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.@EnsureCacheEntryCreated(id);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData dataCache)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.PushData";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.DeprecatedProductData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item3.@PushData(id, dataCache);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> entry, global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData dataCache)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.UpdateData";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DeprecatedProductData> entry = {entry} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.DeprecatedProductData dataCache = {dataCache} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.@UpdateData(entry, dataCache);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> entry)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.ClearData";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DeprecatedProductData> entry = {entry} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.@ClearData(entry);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.ClearData";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.@ClearData(id);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData>> handler, TCallContext callContext)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.ForeachDataBasedOn";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.DeprecatedProductData>> handler = {handler} ");
      sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item3.@ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.DeprecatedProductData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.GetOrAddDataCacheEntry";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item4.@GetOrAddDataCacheEntry(instanceId);
        sw.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
        return result;
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public global::System.Type DataId
    {
      get
      {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductDataCache.get_DataId";
        var sb = new global::System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
          var result = this.__item2.@DataId;
          sw.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
          return result;
        }
        catch (global::System.Exception ex)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
          throw;
        }
      }
    }
  }
}
