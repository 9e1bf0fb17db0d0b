/*
 * Wraps another IConcurrentGripPointAdapter and logs each TryMoveGripPoint call around the real
 * work. The method writes all four arguments into one debug entry using their string forms, then
 * times the forwarded call and logs its boolean result with the elapsed milliseconds. An exception
 * from the wrapped adapter is logged as a warning and rethrown, so callers see the same outcome as
 * without the wrapper.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

using IConcurrentGripPointAdapter_dab236a8bcc749bbb8140f45c8c08f4d = IConcurrentGripPointAdapter;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class
    CallLoggerForConcurrentGripPointAdapter : IConcurrentGripPointAdapter_dab236a8bcc749bbb8140f45c8c08f4d
{
    /// <summary>
    /// The wrapped adapter; this class adds logging only and never alters arguments or results.
    /// </summary>
    private readonly IConcurrentGripPointAdapter_dab236a8bcc749bbb8140f45c8c08f4d __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGripPointAdapter(IConcurrentGripPointAdapter_dab236a8bcc749bbb8140f45c8c08f4d __value,
        ILogger logger)
    {
        // Null for either dependency fails construction immediately.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public bool TryMoveGripPoint(RepositoryWriteAccess writeAccess, FamilyId groupId, int gripNumber, SpaceVector shift)
    {
        // Names the wrapped class's method so log entries match the real implementation.
        const string methodName = "Eldeza.ModelsRepository.Graph.Adjusting.ConcurrentGripPointAdapter.TryMoveGripPoint";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId groupId = {groupId} ");
        arguments.Append($"int gripNumber = {gripNumber} ");
        arguments.Append($"Prisarix.Common.ValueObjects.Common.SpaceVector shift = {shift} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the argument entry is logged, so formatting cost is excluded.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __item_result = __item0.TryMoveGripPoint(writeAccess, groupId, gripNumber, shift);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __item_result,
                stopwatch.ElapsedMilliseconds);
            return __item_result;
        }
        catch (Exception ex)
        {
            // The warning carries the full exception object; the bare throw keeps the original
            // stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
