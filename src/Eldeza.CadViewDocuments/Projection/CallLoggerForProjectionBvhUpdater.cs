/*
 * Logs each UpdateBvh call on a wrapped BVH updater. It writes the instance ids and token at Debug
 * on entry, the update result and elapsed milliseconds on return, and any exception at Warning
 * before rethrowing. The document reference is forwarded to the inner updater but not rendered
 * into the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForProjectionBvhUpdater : IProjectionBvhUpdater
{
    private readonly IProjectionBvhUpdater __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForProjectionBvhUpdater(IProjectionBvhUpdater __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public BvhUpdateResult UpdateBvh(DwgViewDocumentReference document, IReadOnlyCollection<InstanceId> instanceIds, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ProjectionBvhUpdater.UpdateBvh";
        var arguments = new StringBuilder();
        // The document argument appears in the log as fixed text rather than its value; no
        // ToString of the document is called here.
        arguments.Append($"Eldeza.CadViewDocuments.DwgViewDocumentReference document = RefLike type without ToString() method ");
        arguments.Append($"System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = {instanceIds} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The same document value and instance-id collection are handed to the inner updater;
            // the wrapper does not inspect or filter either.
            var result = __item0.UpdateBvh(document, instanceIds, cancellationToken);
            stopwatch.Stop();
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
