using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  [global::Eldeza.Interceptors.InterceptorProxyClass]
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  internal sealed class CallLoggerForConcurrentDeprecatedProductCacheController : global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelOperationEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
  {
    private readonly global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelOperationEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
    internal CallLoggerForConcurrentDeprecatedProductCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = (global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber)__value;
      __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
      __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelOperationEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
    }
    
    public void Subscribe(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductCacheController.Subscribe";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        this.__item0.@Subscribe(eventRouter);
        sw.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
      }
      catch (global::System.Exception ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
        throw;
      }
    }
    
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ModelOperationEventArgs> pack)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductCacheController.OnRaise";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ModelOperationEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item2.@OnRaise(pack);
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
    
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductCacheController.OnRaise";
      var sb = new global::System.Text.StringBuilder();
      sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      var sw = global::System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = this.__item3.@OnRaise(pack);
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
