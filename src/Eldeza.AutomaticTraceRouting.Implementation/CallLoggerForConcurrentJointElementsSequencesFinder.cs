/*
 * Wraps another sequences finder and writes a log entry around each FindSequences call. It logs
 * the arguments at Debug before delegating, then times the inner call with a Stopwatch. On success
 * it logs the returned value with the elapsed milliseconds at Debug and returns that value
 * unchanged. On an exception it logs the exception at Warning and rethrows it, so callers see the
 * same failure they would without the wrapper.
 */
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  [DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForConcurrentJointElementsSequencesFinder: IConcurrentJointElementsSequencesFinder
  {
    /// <summary>
    /// Both arguments are checked for null, so every later call can use the wrapped finder and the
    /// logger without checks.
    /// </summary>
    internal CallLoggerForConcurrentJointElementsSequencesFinder([NotNull] IConcurrentJointElementsSequencesFinder __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value);
      Guard.ThrowIf.Argument.IsNull(logger);
      _logger = logger;
      __item0 = __value;
    }
    #region Instance Fields
    #region Read-Only
    /// <summary>
    /// The wrapped finder that does the actual work; this class adds only logging and timing around
    /// it.
    /// </summary>
    private readonly IConcurrentJointElementsSequencesFinder __item0;
    private readonly ILogger _logger;
    #endregion
    #endregion
    public IEnumerable<JointElementsSequence> FindSequences(AutomaticTraceRouteTerminalConnections terminalConnections, ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken)
    {
      // The method name is built from nameof parts and a literal, which keeps it a compile-time
      // constant.
      const string __methodSignature = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.ConcurrentJointElementsSequencesFinder.FindSequences";
      StringBuilder __argumentsString = new StringBuilder();
      // Each argument is rendered as its full type name, parameter name and ToString value, so the
      // Debug entry shows every input, including the cancellation token.
      __argumentsString.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections {nameof(terminalConnections)} = {terminalConnections} ");
      __argumentsString.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.ProductId> {nameof(availableJointElementIds)} = {availableJointElementIds} ");
      __argumentsString.Append($"System.Threading.CancellationToken {nameof(cancellationToken)} = {cancellationToken} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodSignature, __argumentsString.ToString());
      Stopwatch __stopwatch = Stopwatch.StartNew();
      try
      {
        IEnumerable<JointElementsSequence> returnValue = __item0.FindSequences(terminalConnections, availableJointElementIds, cancellationToken);
        // The watch is stopped only on the success path, so elapsed time appears only in the
        // return entry and never in the Warning entry.
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodSignature, returnValue, __stopwatch.ElapsedMilliseconds);
        return returnValue;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodSignature, e);
        // A bare throw rethrows the caught exception with its original stack trace after the
        // Warning entry is written.
        throw;
      }
    }
  }
}
