/*
 * Wraps an IConcurrentJointElementInserter so that each call to TryInsert or TryInsertBetween logs
 * its arguments at debug level and then forwards the call unchanged to the wrapped instance. When
 * the inner call returns, the proxy logs the boolean result and the elapsed whole milliseconds.
 * When it throws, the proxy logs a warning and rethrows. The wrapped inserter and the logger are
 * set once in the constructor and shared by both methods.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace;

using Eldeza.Geometry.Axes;
using Eldeza.Interceptors;

using System;
using System.Diagnostics;

using Guard = Prisarix.Common.Guard.Guard;

#pragma warning disable
/// <summary>
/// Logging proxy for the inserter; the out instance comes straight from the wrapped inserter.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentJointElementInserter : IConcurrentJointElementInserter
{
    /// <summary>
    /// Both arguments are checked for null before either field is set, so the constructor never
    /// assigns a null inner inserter or logger.
    /// </summary>
    internal CallLoggerForConcurrentJointElementInserter(IConcurrentJointElementInserter __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public bool TryInsert(TargetProductInfo target, RepositoryWriteAccess writeAccess,
        JointElement jointElement, ConnectionForJointElement? victimConnection,
        [MaybeNullWhen(false)] out IProductInstance jointElementInstance)
    {
        // The logged name is fixed text that names ConcurrentJointElementInserter rather than this
        // proxy class, so log lines read as if they came from the inner type.
        const string __methodName = "Eldeza.ServerUtils.Trace.ConcurrentJointElementInserter.TryInsert";
        // The argument text is built on every call, before the logger is reached. Each value goes
        // through string interpolation, so a null victimConnection shows as empty text after the
        // equals sign.
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo target = {target} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        __arguments.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement? victimConnection = {victimConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // The stopwatch starts only after the arguments have been logged, so the measured time
        // covers just the inner call.
        var __watcher = Stopwatch.StartNew();
        try
        {
            // If the inner call throws, the out parameter is not logged and the exception still
            // reaches the caller.
            var __result = __item0.TryInsert(target, writeAccess, jointElement, victimConnection,
                out jointElementInstance);
            __watcher.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a call taking 0.8 ms is reported
            // as 0. Only the boolean result is logged; the out instance is never written to the
            // log.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __watcher.ElapsedMilliseconds);
            return __result;
        }
        catch(Exception __exception)
        {
            // The error is logged and rethrown unchanged, so callers see the same failure they
            // would see without the proxy.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Same logging pattern as TryInsert, plus the connection of the inserted trace.
    /// </summary>
    public bool TryInsertBetween(TargetProductInfo target, RepositoryWriteAccess writeAccess,
        JointElement jointElement, ConnectionForJointElement victimConnection,
        ConnectionForJointElement insertedTraceConnection,
        [MaybeNullWhen(false)] out IProductInstance jointElementInstance)
    {
        const string __methodName = "Eldeza.ServerUtils.Trace.ConcurrentJointElementInserter.TryInsertBetween";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo target = {target} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        __arguments.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnection = {victimConnection} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement insertedTraceConnection = {insertedTraceConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __watcher = Stopwatch.StartNew();
        try
        {
            // Both connections are passed through unchanged. As in TryInsert, the out instance is
            // whatever the inner call assigns.
            var __result = __item0.TryInsertBetween(target, writeAccess, jointElement, victimConnection,
                insertedTraceConnection, out jointElementInstance);
            __watcher.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __watcher.ElapsedMilliseconds);
            return __result;
        }
        catch(Exception __exception)
        {
            // On failure the stopwatch is left running and no elapsed time is logged; only the
            // method name and the exception are reported.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The inserter every call is forwarded to. It is readonly and assigned only in the
    /// constructor.
    /// </summary>
    private readonly IConcurrentJointElementInserter __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
}
