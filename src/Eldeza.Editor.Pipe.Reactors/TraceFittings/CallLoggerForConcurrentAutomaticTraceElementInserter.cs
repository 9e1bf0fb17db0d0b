/*
 * Wraps another IConcurrentAutomaticTraceElementInserter and logs around both of its operations
 * without changing arguments, results or exceptions. Each call first writes a Debug entry with a
 * fixed method name and every argument. It then times the inner call and logs the result with the
 * elapsed milliseconds. If the inner call throws, it writes a Warning and rethrows the same
 * exception. The explicit interface members forward to the public ones, so callers holding the
 * interface go through the same logging.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// The debugger steps over these members, so stepping into a call through the wrapper lands in the
/// inner implementation.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceElementInserter : IConcurrentAutomaticTraceElementInserter
{
    /// <summary>
    /// The wrapped implementation gets each call with the same arguments, including the in-passed
    /// trace element, and its result is returned unchanged.
    /// </summary>
    private readonly IConcurrentAutomaticTraceElementInserter _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are required; a null one throws before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentAutomaticTraceElementInserter(IConcurrentAutomaticTraceElementInserter __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _inner = __value;
    }

    public bool TryInsertInnerElement(in AutomaticTraceElement traceElement, TargetProductInfo target, RepositoryWriteAccess writeAccess)
    {
        // The logged name is this fixed string rather than the wrapper's own type, so entries read
        // as calls of the inner operation.
        const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentAutomaticTraceElementInserter.TryInsertInnerElement";

        var argumentsStringBuilder = new StringBuilder();
        // Each argument is appended as its fully qualified type, parameter name and interpolated
        // value, each followed by a space, and the whole text is logged as the single Arguments
        // value.
        argumentsStringBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceElement {nameof(traceElement)} = {traceElement} ");
        argumentsStringBuilder.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo {nameof(target)} = {target} ");
        argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(writeAccess)} = {writeAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

        // The stopwatch covers only the inner call, and the elapsed time appears only in the
        // success entry, never in the Warning.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = _inner.TryInsertInnerElement(in traceElement, target, writeAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch(Exception ex)
        {
            // A throw with no operand rethrows the original exception with its stack trace, so the
            // wrapper observes failures but never replaces or swallows them.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Follows the same log, time and rethrow sequence as TryInsertInnerElement, with the two
    /// optional connections and the axis kind added to the logged arguments.
    /// </summary>
    public bool TryInsertEndpointElement(
        in AutomaticTraceElement traceElement,
        ConnectionForJointElement? traceRouteStartConnection,
        ConnectionForJointElement? traceRouteEndConnection,
        TraceAxisKind traceAxisKind,
        TargetProductInfo target,
        RepositoryWriteAccess writeAccess)
    {
        const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentAutomaticTraceElementInserter.TryInsertEndpointElement";

        var argumentsStringBuilder = new StringBuilder();
        argumentsStringBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceElement {nameof(traceElement)} = {traceElement} ");
        // A null connection interpolates as empty text, so a missing start or end connection shows
        // nothing after the equals sign.
        argumentsStringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement? {nameof(traceRouteStartConnection)} = {traceRouteStartConnection} ");
        argumentsStringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement? {nameof(traceRouteEndConnection)} = {traceRouteEndConnection} ");
        argumentsStringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind {nameof(traceAxisKind)} = {traceAxisKind} ");
        argumentsStringBuilder.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo {nameof(target)} = {target} ");
        argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(writeAccess)} = {writeAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = _inner.TryInsertEndpointElement(in traceElement, traceRouteStartConnection, traceRouteEndConnection, traceAxisKind, target, writeAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Interface calls bind to this explicit member, which forwards to the public method so they
    /// are logged too.
    /// </summary>
    bool IConcurrentAutomaticTraceElementInserter.TryInsertInnerElement(in AutomaticTraceElement traceElement, TargetProductInfo target, RepositoryWriteAccess writeAccess)
    {
        return TryInsertInnerElement(in traceElement, target, writeAccess);
    }

    bool IConcurrentAutomaticTraceElementInserter.TryInsertEndpointElement(
        in AutomaticTraceElement traceElement,
        ConnectionForJointElement? traceRouteStartConnection,
        ConnectionForJointElement? traceRouteEndConnection,
        TraceAxisKind traceAxisKind,
        TargetProductInfo target,
        RepositoryWriteAccess writeAccess)
    {
        return TryInsertEndpointElement(in traceElement, traceRouteStartConnection, traceRouteEndConnection, traceAxisKind, target, writeAccess);
    }
}
