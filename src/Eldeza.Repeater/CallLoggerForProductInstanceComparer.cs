/*
 * Wraps another IProductInstanceComparer and logs its AreProductInstancesEqual calls. It logs the
 * rendered arguments at debug level, then the boolean result with the elapsed milliseconds. If the
 * comparison throws, it logs a warning and rethrows. The result from the wrapped comparer is
 * returned unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Core;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.Cloning;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Logging;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Repeater;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForProductInstanceComparer : IProductInstanceComparer
{
  private readonly IProductInstanceComparer _decorated;
  private readonly ILogger _logger;

  internal CallLoggerForProductInstanceComparer(IProductInstanceComparer __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

    _logger = logger;
    _decorated = __value;
  }

  public bool AreProductInstancesEqual(IProductInstance leftProductInstance, IProductInstance rightProductInstance)
  {
    // This fixed string is the name shown in every log entry for this method.
    var methodName = "Eldeza.Repeater.ProductInstanceComparer.AreProductInstancesEqual";
    var arguments = new StringBuilder();
    // Null instances interpolate as empty values, so logging the call cannot itself fail on null
    // arguments.
    arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance leftProductInstance = {leftProductInstance} ");
    arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance rightProductInstance = {rightProductInstance} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

    // The stopwatch times only the wrapped comparison; the formatting and logging before it are
    // not counted.
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var result = _decorated.AreProductInstancesEqual(leftProductInstance, rightProductInstance);
      stopwatch.Stop();
      // The result is logged before it is returned, so a debug log shows each equality outcome
      // next to its timing.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception exception)
    {
      // On failure the elapsed time is not logged, and throw; rethrows the same exception with its
      // stack trace intact.
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }
}
