/*
 * Passes TryDetect, LocalOperationType and OtherOperationType through to a wrapped
 * IConcurrentOverlappingOperationsConflictDetector, with logging around each call. A debug entry
 * is written before the call, and another with the result and elapsed milliseconds after it.
 * Exceptions are written as warnings and rethrown, so the wrapped detector's outcomes reach
 * callers unchanged. The only state is the logger and wrapped detector supplied at construction.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics.CodeAnalysis;


#nullable enable

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors
{
    /// <summary>
    /// DebuggerStepThrough makes step-into skip these bodies and stop in the wrapped detector.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentOperationsConflictDetectorClearVsSetInstanceValue : IConcurrentOverlappingOperationsConflictDetector
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Target of every forwarded call; readonly, so it stays the same detector for the proxy's
        /// lifetime.
        /// </summary>
        private readonly IConcurrentOverlappingOperationsConflictDetector __item0;

        /// <summary>
        /// The guards run ahead of the assignments, so a rejected argument is caught before either
        /// field is set.
        /// </summary>
        internal CallLoggerForConcurrentOperationsConflictDetectorClearVsSetInstanceValue(IConcurrentOverlappingOperationsConflictDetector __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Logs and times the wrapped TryDetect, returning its bool and conflict unchanged; all
        /// detection decisions are made by the wrapped detector.
        /// </summary>
        public bool TryDetect(OperationsMergeConflict operations, OperationsMergeResult operationsMergeResult, [MaybeNullWhen(false)] out IOverlappingOperationsConflict conflict)
        {
            // A fixed string, so the logged name does not follow the actual type of __item0.
            var __methodName__ = @"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorClearVsSetInstanceValue.TryDetect";
            var __arguments__ = new System.Text.StringBuilder();
            // Built before Debug is invoked, so formatting both parameters costs a ToString call
            // each time, regardless of log level.
            __arguments__.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeConflict operations = {operations} ");
            __arguments__.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeResult operationsMergeResult = {operationsMergeResult} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
            // Timing begins after the entry log so only the wrapped call is measured.
            var watch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // conflict is filled in by the inner call; if it throws, the catch runs and
                // nothing is returned here.
                var returnValue = __item0.TryDetect(operations, operationsMergeResult, out conflict);
                watch.Stop();
                // Whole milliseconds only, so for example a 2.6 ms call is logged as 2.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception__)
            {
                // No duration is logged on failure; throw with no operand rethrows the original
                // exception, keeping its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
                throw;
            }
        }

        public System.Type LocalOperationType
        {
            get
            {
                var __methodName__ = @"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorClearVsSetInstanceValue.get_LocalOperationType";
                var __arguments__ = new System.Text.StringBuilder();
                // The builder stays empty because a getter has no arguments, so Arguments logs as
                // empty.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var watch = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // Read from the wrapped detector on every access; nothing is cached.
                    var returnValue = __item0.LocalOperationType;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, returnValue, watch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception __exception__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
                    throw;
                }
            }
        }

        public System.Type OtherOperationType
        {
            get
            {
                var __methodName__ = @"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorClearVsSetInstanceValue.get_OtherOperationType";
                var __arguments__ = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var watch = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // Forwarded unchanged from the wrapped detector, the same way as
                    // LocalOperationType.
                    var returnValue = __item0.OtherOperationType;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, returnValue, watch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception __exception__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
                    throw;
                }
            }
        }
    }
}
