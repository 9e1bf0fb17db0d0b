/*
 * Logging decorator for IConcurrentDeprecatableRestorer. Each Restore call logs its three
 * arguments at Debug and forwards them unchanged to the wrapped restorer. It then logs the elapsed
 * milliseconds on success, or the exception at Warning on failure.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDeprecatableRestorer : IConcurrentDeprecatableRestorer
{
  /// <summary>
  /// The wrapped restorer that does the actual work; every call is forwarded here.
  /// </summary>
  private readonly IConcurrentDeprecatableRestorer _item0;
  private readonly ILogger _logger;

  internal CallLoggerForConcurrentDeprecatableRestorer(IConcurrentDeprecatableRestorer __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, "__value");
    Guard.ThrowIf.Argument.IsNull(logger, "logger");
    _logger = logger;
    _item0 = __value;
  }

  public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable, DeprecatableRestoringStrategy restoringStrategy)
  {
    // The fixed label names the wrapped implementation rather than this proxy, so log entries read
    // as calls to ConcurrentDeprecatableRestorer.
    const string MethodName = "Eldeza.ModelsRepository.ConcurrentDeprecatableRestorer.Restore";
    var methodArgsBuilder = new StringBuilder();
    methodArgsBuilder.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess access = {access} ");
    methodArgsBuilder.Append($"Eldeza.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
    methodArgsBuilder.Append($"Eldeza.ModelsRepository.DeprecatableRestoringStrategy restoringStrategy = {restoringStrategy} ");
    _logger.Debug("{MethodName} is called {Arguments}", MethodName, methodArgsBuilder.ToString());
    // Timing starts after the argument logging, so the reported time covers only the inner call.
    var stopWatch = Stopwatch.StartNew();
    try
    {
      _item0.Restore(access, deprecatable, restoringStrategy);
      stopWatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
    }
    catch (Exception ex)
    {
      _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
      // A bare throw rethrows the original exception with its stack trace, so callers see the same
      // failure after it is logged.
      throw;
    }
  }
}
