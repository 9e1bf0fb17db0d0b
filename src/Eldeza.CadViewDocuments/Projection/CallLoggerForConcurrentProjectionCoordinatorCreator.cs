/*
 * Forwards Create to a wrapped coordinator creator and logs the call. It logs the view id on entry
 * at Debug, the created coordinator and elapsed milliseconds on return, or the exception at
 * Warning before it is rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectionCoordinatorCreator : IConcurrentProjectionCoordinatorCreator
{
    private readonly IConcurrentProjectionCoordinatorCreator __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentProjectionCoordinatorCreator(IConcurrentProjectionCoordinatorCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public IConcurrentProjectionCoordinator Create(ViewId viewId)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentProjectionCoordinatorCreator.Create";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Each call reaches the inner creator, and the wrapper keeps no cache per view id.
            // Repeated calls with one id therefore yield whatever the inner creator returns each
            // time.
            var result = __item0.Create(viewId);
            stopwatch.Stop();
            // The coordinator is logged through the logger's rendering of the object, then
            // returned as is.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
