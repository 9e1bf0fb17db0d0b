/*
 * Logs every GetData call to a wrapped provider of ClearInstanceValueOperation data without
 * changing its result or its exceptions. The wrapped object arrives as object and is cast once in
 * the constructor. Each call writes a debug entry with the arguments and delegates. It then writes
 * a debug entry with the returned data and the time taken, or writes a warning and rethrows.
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
internal sealed class CallLoggerForConcurrentClearInstanceValueOperationDataProvider : IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation, ClearInstanceValueOperationData> {
    /// <summary>
    /// Holds the wrapped object through the non-generic interface; this cast runs first, so it
    /// fails first if that interface is missing.
    /// </summary>
    private readonly IConcurrentSpecificOperationDataProvider                                                __item0;
    private readonly IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation, ClearInstanceValueOperationData> __item1;
    private readonly ILogger                                                                                 _logger;

    internal CallLoggerForConcurrentClearInstanceValueOperationDataProvider(object __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentSpecificOperationDataProvider)__value;
        __item1 = (IConcurrentSpecificOperationDataProvider<ClearInstanceValueOperation, ClearInstanceValueOperationData>)__value;
    }

    public ClearInstanceValueOperationData GetData(ClearInstanceValueOperation operation, IMergeRepositoryReadAccess readAccess) {
        // Fixed text used as {MethodName} in all three log entries, so the entries of one call can
        // be matched by name.
        string __text_0 = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType.ConcurrentClearInstanceValueOperationDataProvider.GetData";
        StringBuilder __text_1 = new StringBuilder();
        // Each argument is rendered with its ToString; a null operation or readAccess appears as
        // empty text and is still passed on to the wrapped provider.
        __text_1.Append($"Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation operation = {operation} " + $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __text_0, __text_1.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            ClearInstanceValueOperationData __result_0 = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            // This log call is inside the try, so an exception it raises is also logged as a
            // warning and rethrown, even though the result was already computed.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __text_0, __result_0, __stopwatch.ElapsedMilliseconds);
            return __result_0;
        }
        catch (System.Exception __exception_0) {
            _logger.Warning("{MethodName} throws {@Exception}", __text_0, __exception_0);
            throw;
        }
    }
}
