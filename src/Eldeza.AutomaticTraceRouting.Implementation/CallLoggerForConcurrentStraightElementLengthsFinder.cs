/*
 * Wraps another straight element lengths finder and logs each TryFind call around the real one.
 * The input list and displacement are logged at Debug before delegating. The inner call is timed,
 * and its boolean result is logged with the elapsed milliseconds. Any exception is logged at
 * Warning and rethrown. Calls made through the interface and calls made on the class both reach
 * the same logging method.
 */
using JetBrains.Annotations;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Text;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  [DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForConcurrentStraightElementLengthsFinder: IConcurrentStraightElementLengthsFinder
  {
    /// <summary>
    /// Both arguments are checked for null, so the wrapped finder and the logger can be used later
    /// without checks.
    /// </summary>
    internal CallLoggerForConcurrentStraightElementLengthsFinder([NotNull] IConcurrentStraightElementLengthsFinder __value, ILogger logger)
    {
      Guard.ThrowIf.Argument.IsNull(__value);
      Guard.ThrowIf.Argument.IsNull(logger);
      _logger = logger;
      __item0 = __value;
    }
    #region Instance Fields
    #region Read-Only
    private readonly IConcurrentStraightElementLengthsFinder __item0;
    private readonly ILogger _logger;
    #endregion
    #endregion
    public bool TryFind(ConstantList<Vector3> elementDirections, in Vector3 elementsTargetDisplacement, out StraightElementLengths elementLengths)
    {
      const string __methodSignature = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.ConcurrentStraightElementLengthsFinder.TryFind";
      StringBuilder __argumentsString = new StringBuilder();
      // Only the two input parameters are logged; the out parameter has no value until the wrapped
      // finder assigns it.
      __argumentsString.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Prisarix.Common.ValueObjects.Common.Vector3> {nameof(elementDirections)} = {elementDirections} ");
      __argumentsString.Append($"Prisarix.Common.ValueObjects.Common.Vector3 {nameof(elementsTargetDisplacement)} = {elementsTargetDisplacement} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodSignature, __argumentsString.ToString());
      Stopwatch __stopwatch = Stopwatch.StartNew();
      try
      {
        // The out parameter is passed straight through, so the wrapped finder alone assigns
        // elementLengths. Only the boolean result is logged, not the lengths.
        bool returnValue = __item0.TryFind(elementDirections, in elementsTargetDisplacement, out elementLengths);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodSignature, returnValue, __stopwatch.ElapsedMilliseconds);
        return returnValue;
      }
      catch (Exception e)
      {
        // A bare throw keeps the original stack trace after the exception is logged.
        _logger.Warning("{MethodName} throws {@Exception}", __methodSignature, e);
        throw;
      }
    }
    /// <summary>
    /// The explicit interface implementation forwards to the public method, so interface callers
    /// still get the logging and timing.
    /// </summary>
    bool IConcurrentStraightElementLengthsFinder.TryFind(ConstantList<Vector3> elementDirections, in Vector3 elementsTargetDisplacement, out StraightElementLengths elementLengths)
    {
      return TryFind(elementDirections, in elementsTargetDisplacement, out elementLengths);
    }
  }
}
