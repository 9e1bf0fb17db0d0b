/*
 * Wraps a provider of NewInstanceOperation data so that each GetData call is logged with its
 * arguments, its result and its duration. The wrapped object is cast to the typed interface in the
 * constructor. GetData forwards both arguments to it unchanged and returns its result as is.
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
internal sealed class CallLoggerForConcurrentNewInstanceOperationDataProvider : IConcurrentSpecificOperationDataProvider<NewInstanceOperation, NewInstanceOperationData> {
    /// <summary>
    /// Same object as __item1, viewed through the non-generic provider interface.
    /// </summary>
    private readonly IConcurrentSpecificOperationDataProvider                                          __item0;
    private readonly IConcurrentSpecificOperationDataProvider<NewInstanceOperation, NewInstanceOperationData> __item1;
    private readonly ILogger                                                                           _logger;

    /// <summary>
    /// Null checks run before the casts because casting null to an interface succeeds, so without
    /// them a null __value would only fail later when GetData is called.
    /// </summary>
    internal CallLoggerForConcurrentNewInstanceOperationDataProvider(object __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentSpecificOperationDataProvider)__value;
        __item1 = (IConcurrentSpecificOperationDataProvider<NewInstanceOperation, NewInstanceOperationData>)__value;
    }

    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess) {
        string __text_0 = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType.ConcurrentNewInstanceOperationDataProvider.GetData";
        StringBuilder __text_1 = new StringBuilder();
        __text_1.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} " + $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __text_0, __text_1.ToString());
        // Timing covers just the wrapped GetData call: the stopwatch starts after the entry log
        // and stops before the exit log.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            NewInstanceOperationData __result_0 = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __text_0, __result_0, __stopwatch.ElapsedMilliseconds);
            return __result_0;
        }
        catch (System.Exception __exception_0) {
            // On failure the stopwatch is left running and no elapsed time is logged; only the
            // exception is written, at warning level.
            _logger.Warning("{MethodName} throws {@Exception}", __text_0, __exception_0);
            throw;
        }
    }
}
