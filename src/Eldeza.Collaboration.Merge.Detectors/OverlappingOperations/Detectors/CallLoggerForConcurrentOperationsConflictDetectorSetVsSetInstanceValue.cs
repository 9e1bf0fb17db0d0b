/*
 * Wraps an overlapping-operations conflict detector and forwards TryDetect and both operation-type
 * getters to it. Each call is logged at Debug on entry and again on return with elapsed
 * milliseconds. A throwing call is logged at Warning and the exception is rethrown. The wrapper
 * keeps no state beyond the inner detector and logger, so members may be called in any order, and
 * results pass through unchanged.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

/// <summary>
/// The debugger steps over this wrapper's code, so stepping into a member carries on into the
/// wrapped detector.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentOperationsConflictDetectorSetVsSetInstanceValue : IConcurrentOverlappingOperationsConflictDetector
{
    /// <summary>
    /// Inner detector that every member forwards to; set once in the constructor.
    /// </summary>
    private readonly IConcurrentOverlappingOperationsConflictDetector __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Throws for a null detector or logger, so later calls can use both fields without checks.
    /// </summary>
    internal CallLoggerForConcurrentOperationsConflictDetectorSetVsSetInstanceValue(IConcurrentOverlappingOperationsConflictDetector __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryDetect(OperationsMergeConflict operations, OperationsMergeResult operationsMergeResult, [MaybeNullWhen(returnValue: false)] out IOverlappingOperationsConflict conflict)
    {
        // Log lines carry the name of
        // ConcurrentOperationsConflictDetectorSetVsSetInstanceValue.TryDetect rather than this
        // wrapper's name.
        const string __methodName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorSetVsSetInstanceValue.TryDetect";
        
        var __logMessageBuilder = new StringBuilder();
        // Each argument is written with its type name and its ToString text, and this string is
        // built on every call whatever the logger's level.
        __logMessageBuilder.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeConflict operations = {operations} ");
        __logMessageBuilder.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeResult operationsMergeResult = {operationsMergeResult} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logMessageBuilder.ToString());
        // Timing starts after the entry log and stops right after the inner call, so the logged
        // milliseconds leave out logging work.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out conflict is filled by the inner call itself; only the bool result is logged,
            // not the detected conflict.
            var __resultValue = __item0.TryDetect(operations, operationsMergeResult, out conflict);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __resultValue, __stopwatch.ElapsedMilliseconds);
            return __resultValue;
        }
        catch (Exception __exception)
        {
            // On failure no timing is logged, and the bare throw rethrows the same exception with
            // its stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public Type LocalOperationType
    {
        get
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorSetVsSetInstanceValue.get_LocalOperationType";
            
            var __logMessageBuilder = new StringBuilder();
            // A getter has no arguments, so the builder stays empty and the entry line shows an
            // empty Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logMessageBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __resultValue = __item0.LocalOperationType;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __resultValue, __stopwatch.ElapsedMilliseconds);
                return __resultValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }

    public Type OtherOperationType
    {
        get
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorSetVsSetInstanceValue.get_OtherOperationType";
            
            var __logMessageBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logMessageBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The Type comes back from the inner detector as is, after a Debug line with the
                // value and its elapsed time.
                var __resultValue = __item0.OtherOperationType;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __resultValue, __stopwatch.ElapsedMilliseconds);
                return __resultValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
