/*
 * Logging decorator around the factory that creates attach and detach processing contexts for a
 * product instance. Both methods follow the same pattern: log the method name and product instance
 * id at debug level, time the forwarded call with a stopwatch, then log the returned context and
 * the elapsed milliseconds. On any exception they log a warning with the exception and rethrow it
 * unchanged. The decorator keeps no state beyond the wrapped factory and the logger.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;
using System.Text;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSingleAttachingFamilyPendingChangesStorageFactory :
    IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
{
    /// <summary>
    /// Wrapped factory; every call is forwarded to it with the same type argument and id.
    /// </summary>
    private readonly IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
        __item0;

    private readonly ILogger _logger;

    #region .ctors

    internal CallLoggerForConcurrentSingleAttachingFamilyPendingChangesStorageFactory(
        IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
            @__value, ILogger logger)
    {
        _logger = logger;
        __item0 = @__value;
    }

    #endregion

    #region MethodInterceptor call logger

    public IAttachFamilyProcessingContext<
        TFamily> CreateAttachFamilyProcessing<TFamily>(
        ProductInstanceId productInstanceId)
        where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        // This fixed text fills the MethodName placeholder in every log entry this method writes.
        const string methodName = "Eldeza.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentSingleAttachingFamilyPendingChangesStorageFactory.CreateAttachFamilyProcessing";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The stopwatch covers only the forwarded call, not the argument formatting or the
            // entry log.
            var result = __item0.CreateAttachFamilyProcessing<TFamily>(productInstanceId);
            stopwatch.Stop();
            // The returned context fills the ReturnValue placeholder without the @ destructuring
            // that the exception entry uses.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    #endregion

    #region MethodInterceptor call logger

    public IDetachFamilyProcessingContext<
        TFamily> CreateDetachFamilyProcessing<TFamily>(
        ProductInstanceId productInstanceId)
        where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentSingleAttachingFamilyPendingChangesStorageFactory.CreateDetachFamilyProcessing";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Same pattern as for attaching; only the forwarded method and the logged name differ.
            var result = __item0.CreateDetachFamilyProcessing<TFamily>(productInstanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the original exception with its stack trace, so callers see
            // the same failure they would get without the decorator.
            throw;
        }
    }

    #endregion
}
