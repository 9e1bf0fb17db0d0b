/*
 * Forwards TryFind on a table placement stamp finder to an inner finder given at construction.
 * Before the call it logs the object id map and the cursor entity ids at Debug level. After the
 * call it logs the boolean result and the elapsed whole milliseconds. If the call throws, it logs
 * the exception as a Warning and rethrows it unchanged. The wrapper keeps no state besides the
 * inner finder and the logger.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.CadViewEntities;
    using Eldeza.Interceptors;
    using Guard;
    using Prisarix.Common.Logging;
    using Prisarix.CadInterop.Objects.Primitives;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTablePlacementStampFinder
        : IConcurrentTablePlacementStampFinder
    {
        internal CallLoggerForConcurrentTablePlacementStampFinder(
            IConcurrentTablePlacementStampFinder __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The inner finder is typed by the interface itself, so no cast can fail here, unlike
            // the constructors that take an object.
            __item0 = __value;
        }
        
        private readonly IConcurrentTablePlacementStampFinder __item0;
        private readonly ILogger _logger;
        
        public bool TryFind(
            IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap,
            IEnumerable<ObjectId> entityIdsUnderCursor,
            [MaybeNullWhen(false)]
            out TablePlacementStamp stamp)
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTablePlacementStampFinder.TryFind";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.CadViewEntities.IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap = {objectIdMap} ");
            // The sequence is rendered through its ToString, and this code does not enumerate it;
            // element ids appear in the log only if that ToString lists them.
            argumentsBuilder.Append($"System.Collections.Generic.IEnumerable<Prisarix.CadInterop.Objects.Primitives.ObjectId> entityIdsUnderCursor = {entityIdsUnderCursor} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The inner finder assigns the out stamp directly. Only the boolean result is
                // logged, so a found stamp does not appear in the return entry. If the inner call
                // throws, the exception propagates and the caller never reads stamp.
                var __result = this.__item0.TryFind(objectIdMap, entityIdsUnderCursor, out stamp);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
