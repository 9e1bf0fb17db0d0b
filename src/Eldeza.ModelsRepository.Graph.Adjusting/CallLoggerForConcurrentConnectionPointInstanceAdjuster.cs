/*
 * Wraps another IConcurrentConnectionPointInstanceAdjuster and adds logging around
 * TryAdjustConnection without changing its behaviour. Each call logs its arguments at debug level,
 * forwards everything, including the out parameter, to the wrapped adjuster, then logs the
 * returned flag with the elapsed milliseconds. If the wrapped call throws, the exception is logged
 * as a warning and rethrown unchanged.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

using IConcurrentConnectionPointInstanceAdjuster_d70bbe736e974d55a1c81e7a3f49f45f = IConcurrentConnectionPointInstanceAdjuster;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into a call lands in
/// the wrapped adjuster.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentConnectionPointInstanceAdjuster : IConcurrentConnectionPointInstanceAdjuster_d70bbe736e974d55a1c81e7a3f49f45f
{
    /// <summary>
    /// The wrapped adjuster that does the real work; every call is forwarded to it.
    /// </summary>
    private readonly IConcurrentConnectionPointInstanceAdjuster_d70bbe736e974d55a1c81e7a3f49f45f __item0;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentConnectionPointInstanceAdjuster(IConcurrentConnectionPointInstanceAdjuster_d70bbe736e974d55a1c81e7a3f49f45f __value, ILogger logger)
    {
        // Both dependencies are checked before anything is assigned, so a half-built wrapper
        // cannot exist.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public bool TryAdjustConnection(RepositoryWriteAccess writeAccess, ProductInstanceId productInstanceId, ReadOnlyList<InstanceGrip> grips, out ProductInstanceId victimInstanceId)
    {
        // The logged name is the wrapped class's method, not this wrapper's, so log entries read
        // as if the adjuster logged itself.
        const string methodName = "Eldeza.ModelsRepository.Graph.Adjusting.ConcurrentConnectionPointInstanceAdjuster.TryAdjustConnection";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
        // The grips list is logged as fixed text instead of its contents.
        arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.BasicData.InstanceGrip> grips = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the argument text is built and logged, so the reported time
        // covers only the wrapped call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The out value is written directly by the wrapped call, so callers see exactly what
            // the inner adjuster produced.
            var __item_result = __item0.TryAdjustConnection(writeAccess, productInstanceId, grips, out victimInstanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __item_result, stopwatch.ElapsedMilliseconds);
            return __item_result;
        }
        catch (Exception ex)
        {
            // No elapsed time is logged on failure; the bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
