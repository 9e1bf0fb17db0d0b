/*
 * Wraps an IConcurrentAxialJointElementCandidateProvider and forwards
 * GetAxialJointElementCandidates to it unchanged. Before the call it logs every argument at Debug
 * level. After the call it logs the result and the elapsed milliseconds. If the call throws, it
 * logs the exception at Warning level and rethrows it. The timing covers only the call that
 * returns the sequence, not any later enumeration by the caller.
 */
using System.Text;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

using Eldeza.Geometry.Axes;
using Eldeza.Interceptors;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Guard = Prisarix.Common.Guard.Guard;

#pragma warning disable
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentAxialJointElementCandidateProvider : IConcurrentAxialJointElementCandidateProvider
{
    internal CallLoggerForConcurrentAxialJointElementCandidateProvider(
        IConcurrentAxialJointElementCandidateProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        // Both null checks throw before any field is assigned, so neither field is ever null once
        // the object is constructed.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public IEnumerable<AxialJointElement> GetAxialJointElementCandidates(IRepositoryReadAccess readAccess,
        ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry,
        ConnectionPointParameters traceConnectionPoint, Position3D traceAxisPosition, TraceAxisKind traceAxisKind,
        bool canRotateTrace, JointElementProductsWhitelist jointElementProductsWhitelist)
    {
        // The logged name is the wrapped implementation's, not this class's, so log entries read
        // as if the target had been called directly.
        const string __methodName =
            "Eldeza.ServerUtils.Trace.ConcurrentAxialJointElementCandidateProvider.GetAxialJointElementCandidates";
        // Each argument is appended as "type name = value " using its string form, with a trailing
        // space. The text is built on every call, even when Debug output is disabled.
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnectionPoint = {victimConnectionPoint} ");
        __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry traceGeometry = {traceGeometry} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.ConnectionPointParameters traceConnectionPoint = {traceConnectionPoint} ");
        __arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D traceAxisPosition = {traceAxisPosition} ");
        __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");
        __arguments.Append($"bool canRotateTrace = {canRotateTrace} ");
        __arguments.Append(
            $"Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist = {jointElementProductsWhitelist} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // The stopwatch starts after the argument text is built, so the cost of formatting is not
        // counted in the reported time.
        var __watcher = Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetAxialJointElementCandidates(readAccess, victimConnectionPoint, traceGeometry,
                traceConnectionPoint,
                traceAxisPosition, traceAxisKind, canRotateTrace, jointElementProductsWhitelist);
            __watcher.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __watcher.ElapsedMilliseconds);
            return __result;
        }
        catch(Exception __exception)
        {
            // A failure is logged without an elapsed time. The bare throw then rethrows the same
            // exception with its original stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// __item0 is the wrapped provider that does the actual work.
    /// </summary>
    private readonly IConcurrentAxialJointElementCandidateProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
}
