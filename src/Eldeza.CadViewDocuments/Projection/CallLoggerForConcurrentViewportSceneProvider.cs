/*
 * Logs each BuildViewportScene call on a wrapped scene provider, then returns the provider's build
 * result unchanged. The entry goes to Debug with the view id, culling parameters and token, and
 * the call is timed. The return is logged with the result and elapsed milliseconds, and exceptions
 * are logged at Warning and rethrown with their stack trace.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewportSceneProvider : IConcurrentViewportSceneProvider
{
    private readonly IConcurrentViewportSceneProvider __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentViewportSceneProvider(IConcurrentViewportSceneProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public ViewportSceneBuildResult BuildViewportScene(ViewId viewId, ViewportCullingParameters cullingParameters, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentViewportSceneProvider.BuildViewportScene";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        arguments.Append($"Eldeza.CadViewDocuments.Projection.ViewportCullingParameters cullingParameters = {cullingParameters} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        // The entry line is written before the inner call, so a build that throws still leaves its
        // arguments in the log next to the Warning.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.BuildViewportScene(viewId, cullingParameters, cancellationToken);
            stopwatch.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a build lasting 0.6 ms logs 0.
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
