using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  [global::Eldeza.Interceptors.InterceptorProxyClass]
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  internal sealed class CallLoggerForConcurrentDeprecatedProductReactor : global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber
  {
    private readonly global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
    internal CallLoggerForConcurrentDeprecatedProductReactor(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __value, global::Prisarix.Common.Logging.ILogger logger)
    {
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = __value;
    }
    
    public void Subscribe(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter)
    {
      const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentDeprecatedProductReactor.Subscribe";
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
  }
}
