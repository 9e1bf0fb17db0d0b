/*
 * Adds call logging around another provider of AddReferenceIdToCollectionOperation data. The
 * constructor casts one wrapped object to the non-generic and the typed provider interface.
 * GetData logs the call and its arguments at debug level, times the wrapped GetData with a
 * Stopwatch, then logs the result with the elapsed milliseconds. On any exception it logs a
 * warning and rethrows.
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

/// <summary>
/// The debugger steps over this wrapper's code, so stepping into GetData stops in the wrapped
/// provider.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAddReferenceIdToCollectionOperationDataProvider : IConcurrentSpecificOperationDataProvider<AddReferenceIdToCollectionOperation,
                                                                                                                                        AddReferenceIdToCollectionOperationData> {
    private readonly IConcurrentSpecificOperationDataProvider                                                                __item0;
    /// <summary>
    /// The same object as __item0, seen through the typed interface; GetData delegates only through
    /// this field.
    /// </summary>
    private readonly IConcurrentSpecificOperationDataProvider<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData> __item1;
    private readonly ILogger                                                                                                 _logger;

    /// <summary>
    /// Both arguments must be non-null, and __value must implement both interfaces, or a cast
    /// throws InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentAddReferenceIdToCollectionOperationDataProvider(object __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentSpecificOperationDataProvider)__value;
        __item1 = (IConcurrentSpecificOperationDataProvider<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>)__value;
    }

    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess) {
        string __text_0 = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType.ConcurrentAddReferenceIdToCollectionOperationDataProvider.GetData";
        StringBuilder __text_1 = new StringBuilder();
        __text_1.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation = {operation} " + $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __text_0, __text_1.ToString());
        // Started after the entry log, so formatting and writing that log is not counted in the
        // elapsed time.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try {
            AddReferenceIdToCollectionOperationData __result_0 = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            // ElapsedMilliseconds drops the fraction, so a 2.6 ms call is logged as 2 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __text_0, __result_0, __stopwatch.ElapsedMilliseconds);
            return __result_0;
        }
        catch (System.Exception __exception_0) {
            _logger.Warning("{MethodName} throws {@Exception}", __text_0, __exception_0);
            throw;
        }
    }
}
