/*
 * Logs calls to a wrapped provider of RemoveReferenceIdFromDictionaryOperation data while
 * returning its results and exceptions untouched. Construction checks both arguments for null and
 * casts the wrapped object to both provider interfaces. After that, each GetData call produces two
 * debug entries, one on entry and one on return with the time taken. If the wrapped call or the
 * return log throws, the call instead produces one debug entry and one warning.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using static Prisarix.Common.Logging.LoggerExtensions;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRemoveReferenceIdFromDictionaryOperationDataProvider : IConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation,
                                                                                                                                            RemoveReferenceIdFromDictionaryOperationData> {
    private readonly IConcurrentSpecificOperationDataProvider                                                                     __item0;
    /// <summary>
    /// Typed view of the wrapped object, the one GetData calls.
    /// </summary>
    private readonly IConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData> __item1;
    /// <summary>
    /// Receives every entry this wrapper writes: debug for calls and returns, warning for
    /// exceptions.
    /// </summary>
    private readonly ILogger                                                                                                      _logger;

    internal CallLoggerForConcurrentRemoveReferenceIdFromDictionaryOperationDataProvider(object __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentSpecificOperationDataProvider)__value;
        __item1 = (IConcurrentSpecificOperationDataProvider<RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperationData>)__value;
    }

    public RemoveReferenceIdFromDictionaryOperationData GetData(RemoveReferenceIdFromDictionaryOperation operation, IMergeRepositoryReadAccess readAccess) {
        // Shared {MethodName} value for the entry, return and warning logs of one call.
        string __text_0 = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType.ConcurrentRemoveReferenceIdFromDictionaryOperationDataProvider.GetData";
        StringBuilder __text_1 = new StringBuilder();
        __text_1.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromDictionaryOperation operation = {operation} " + $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __text_0, __text_1.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            RemoveReferenceIdFromDictionaryOperationData __result_0 = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            // The elapsed value is whole milliseconds, so any call under 1 ms logs 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __text_0, __result_0, __stopwatch.ElapsedMilliseconds);
            return __result_0;
        }
        catch (System.Exception __exception_0) {
            _logger.Warning("{MethodName} throws {@Exception}", __text_0, __exception_0);
            // The exception leaves unchanged after the warning, with its original stack trace.
            throw;
        }
    }
}
