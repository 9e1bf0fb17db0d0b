/*
 * Adds debug logging and timing around GetData of another NewModelOperation data provider. The
 * constructor checks and casts the wrapped object once. Each GetData call logs its entry, forwards
 * to the wrapped provider, and logs the result and elapsed time. Any exception is passed on after
 * a warning.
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
internal sealed class CallLoggerForConcurrentNewModelOperationDataProvider : IConcurrentSpecificOperationDataProvider<NewModelOperation, NewModelOperationData> {
    private readonly IConcurrentSpecificOperationDataProvider                                       __item0;
    /// <summary>
    /// The provider GetData forwards to: the object passed to the constructor, cast to the typed
    /// interface.
    /// </summary>
    private readonly IConcurrentSpecificOperationDataProvider<NewModelOperation, NewModelOperationData> __item1;
    private readonly ILogger                                                                        _logger;

    internal CallLoggerForConcurrentNewModelOperationDataProvider(object __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentSpecificOperationDataProvider)__value;
        __item1 = (IConcurrentSpecificOperationDataProvider<NewModelOperation, NewModelOperationData>)__value;
    }

    public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess) {
        // The logged method name is literal text and does not follow renames of types or methods.
        string __text_0 = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType.ConcurrentNewModelOperationDataProvider.GetData";
        StringBuilder __text_1 = new StringBuilder();
        // The argument text is built on every call before Debug is reached, so ToString runs for
        // each non-null argument whether or not the entry is written.
        __text_1.Append($"Eldeza.Collaboration.Core.Operations.NewModelOperation operation = {operation} " + $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __text_0, __text_1.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            NewModelOperationData __result_0 = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __text_0, __result_0, __stopwatch.ElapsedMilliseconds);
            return __result_0;
        }
        catch (System.Exception __exception_0) {
            _logger.Warning("{MethodName} throws {@Exception}", __text_0, __exception_0);
            // Rethrows the same exception with its stack trace kept, so callers see nothing of the
            // wrapper but the extra log entries.
            throw;
        }
    }
}
