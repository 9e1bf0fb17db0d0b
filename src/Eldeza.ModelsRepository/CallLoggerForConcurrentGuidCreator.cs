/*
 * Logging decorator for IConcurrentGuidCreator. Each NewGuid call is logged at Debug and forwarded
 * to the wrapped creator. The returned Guid is then logged with the elapsed milliseconds, or the
 * exception is logged at Warning before it is rethrown.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentGuidCreator : IConcurrentGuidCreator
{
  private readonly IConcurrentGuidCreator _item0;
  private readonly ILogger _logger;

  internal CallLoggerForConcurrentGuidCreator(IConcurrentGuidCreator __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, "__value");
    Guard.ThrowIf.Argument.IsNull(logger, "logger");
    _logger = logger;
    _item0 = __value;
  }

  public Guid NewGuid()
  {
    const string MethodName = "Eldeza.ModelsRepository.ConcurrentGuidCreator.NewGuid";
    // NewGuid takes no parameters, so the builder stays empty and the Arguments placeholder is
    // logged as an empty string.
    var methodArgsBuilder = new StringBuilder();
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, methodArgsBuilder.ToString());
    var stopWatch = Stopwatch.StartNew();
    try
    {
      var result = _item0.NewGuid();
      // The stopwatch is stopped before the success log, so the elapsed time excludes the logging
      // call itself.
      stopWatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopWatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
      throw;
    }
  }
}
