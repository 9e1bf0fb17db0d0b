/*
 * Forwards GetOrAdd to a wrapped IConcurrentRouterProviderPreparedDataCache and logs around the
 * call, adding no caching of its own. Before the call it logs the arguments at debug level. On
 * success it logs the result and the elapsed milliseconds at debug level. On failure it logs the
 * exception at warning level and rethrows it.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
  [DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForConcurrentRouterProviderPreparedDataCache: IConcurrentRouterProviderPreparedDataCache
  {
    /// <summary>
    /// The wrapped cache that does the actual work; every call is forwarded to it unchanged.
    /// </summary>
    private readonly IConcurrentRouterProviderPreparedDataCache __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentRouterProviderPreparedDataCache(
      IConcurrentRouterProviderPreparedDataCache __value,
      ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = __value;
    }

    public TDescriptionRouter GetOrAdd<TRouterProvider, TDescriptionRouter>(IRepositoryDescriptionRouterWithNoneData router)
      where TRouterProvider: IRouterProvider<TDescriptionRouter>
      {
      // A fixed name for ConcurrentRouterProviderPreparedDataCache.GetOrAdd, not this proxy, so
      // log entries show that name whichever implementation is wrapped.
      string __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.ConcurrentRouterProviderPreparedDataCache.GetOrAdd";
      var __methodParameters = new StringBuilder();
      // The router is formatted through string interpolation, so a null router appears as empty
      // text instead of failing.
      __methodParameters.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __methodParameters.ToString());
      Stopwatch __methodStopWatch = Stopwatch.StartNew();
      try
      {
        var __methodResult = __item0.GetOrAdd<TRouterProvider, TDescriptionRouter>(router);
        // The watch is stopped before logging, so the logged time covers only the wrapped call.
        __methodStopWatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __methodResult, __methodStopWatch.ElapsedMilliseconds);
        return __methodResult;
      }
      catch (Exception __methodException)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __methodException);
        // A bare throw keeps the original stack trace; the failure path logs no elapsed time.
        throw;
      }
    }
  }
}
