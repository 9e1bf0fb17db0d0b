/*
 * Puts a logging and timing layer around another IConcurrentOverlappingOperationsConflictDetector.
 * Each of TryDetect, LocalOperationType and OtherOperationType writes a Debug entry naming the
 * wrapped detector's member, calls the inner detector, and logs what it returned along with the
 * elapsed milliseconds before handing the value back. An exception from the inner detector
 * produces a Warning entry and is then rethrown as is. Nothing is shared between calls except the
 * inner detector and logger set in the constructor, so there is no required call order.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Interceptors;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors
{
    #nullable restore

    /// <summary>Перехватчик вызова для ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary</summary>
    [InterceptorProxyClass]
    [UsedImplicitly]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary :
        IConcurrentOverlappingOperationsConflictDetector
    {
        /// <summary>
        /// Every call is delegated here; the wrapper changes neither arguments nor results.
        /// </summary>
        private readonly IConcurrentOverlappingOperationsConflictDetector __item0;
        /// <summary>Инициализирует новый экземпляр CallLoggerForConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary</summary>
        /// <param name="__value">Value</param>
        /// <param name="logger">Logger</param>
        internal CallLoggerForConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary(

            IConcurrentOverlappingOperationsConflictDetector __value, ILogger logger)
        {
            // Both arguments pass the null guard before being stored, so the fields can be used
            // later without checks.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
#nullable enable
        private readonly ILogger _logger;
        /// <summary>Определяет, имеется ли конфликт между 2мя непересекающимися операциями</summary>
        /// <param name="operations">Операции которые надо проверить на конфликт</param>
        /// <param name="operationsMergeResult">Результат слияния операций</param>
        /// <param name="conflict">Конфликт</param>
        /// <returns>True, если конфликт имеется, иначе False</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool TryDetect(
            OperationsMergeConflict operations, OperationsMergeResult operationsMergeResult, [MaybeNullWhen(false)] out IOverlappingOperationsConflict conflict)
        {
            // The name recorded in the log belongs to the wrapped class, so the entries describe
            // the inner detector's call rather than this proxy.
            var methodFullName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary.TryDetect";
            var argumentsBuilder = new StringBuilder();
            // Interpolation turns each argument into text through its ToString, preceded by its
            // type and parameter name; a space closes each entry so the two do not run together.
            argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeConflict operations = {operations} ");
            argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.OperationsMergeResult operationsMergeResult = {operationsMergeResult} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodFullName, argumentsBuilder.ToString());
            // Started after the entry log, so argument formatting is not counted in the reported
            // time.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Forwards the out conflict directly, so the caller receives exactly what the
                // inner detector assigned.
                var returnValue = __item0.TryDetect(operations, operationsMergeResult, out conflict);
                stopWatch.Stop();
                // Elapsed time is truncated to whole milliseconds: 3.9 ms is logged as 3.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
#pragma warning disable CA1031
            catch (Exception exception)
#pragma warning restore CA1031
            {
                // Catching all exception types needs the CA1031 suppression; the elapsed time is
                // not reported on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodFullName, exception);
                // Rethrows without wrapping, keeping the original exception and stack trace for
                // the caller.
                throw;
            }
        }
        /// <summary>Тип множества операций, в котором операции пересекаются по ReferenceId</summary>
        public System.Type LocalOperationType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                var methodFullName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary.get_LocalOperationType";
                var argumentsBuilder = new StringBuilder();
                    // No arguments exist for a getter, so the builder stays unchanged and only
                    // mirrors the TryDetect message.
                    _logger.Debug("{MethodName} is called {Arguments}", methodFullName, argumentsBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // Read afresh from the inner detector each time; the value is not cached by
                    // the wrapper.
                    var returnValue = __item0.LocalOperationType;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
#pragma warning disable CA1031
                catch (Exception exception)
#pragma warning restore CA1031
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodFullName, exception);
                    throw;
                }
            }
        }
        
        /// <summary>Тип множества операций, с которым производится заимствование</summary>
        public System.Type OtherOperationType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                var methodFullName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors.ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary.get_OtherOperationType";
                var argumentsBuilder = new StringBuilder();
                    _logger.Debug("{MethodName} is called {Arguments}", methodFullName, argumentsBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // Follows the same log, time and rethrow steps as LocalOperationType,
                    // differing only in the logged name and the forwarded property.
                    var returnValue = __item0.OtherOperationType;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodFullName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
#pragma warning disable CA1031
                catch (Exception exception)
#pragma warning restore CA1031
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodFullName, exception);
                    throw;
                }
            }
        }
    }
}
