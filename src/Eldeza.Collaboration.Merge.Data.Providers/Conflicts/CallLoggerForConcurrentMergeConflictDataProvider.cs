/*
 * Wraps an IConcurrentMergeConflictDataProvider and logs every GetData call around a plain
 * delegation to the wrapped instance. It writes a debug entry with the formatted arguments, then
 * either a debug entry with the result and elapsed milliseconds or a warning carrying the
 * exception. The result and any exception come straight from the inner provider, so callers see
 * the same behavior with or without the wrapper.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMergeConflictDataProvider : IConcurrentMergeConflictDataProvider
{
    private const string MethodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ConcurrentMergeConflictDataProvider.GetData";

    private readonly IConcurrentMergeConflictDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentMergeConflictDataProvider(
            IConcurrentMergeConflictDataProvider inner,
            ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _inner = inner;
    }

    public IMergeConflictData GetData(
            IMergeRepositoryReadAccess readAccess,
            IMergeConflict conflict)
    {
        // Built before the call, so the entry log records the inputs even when the inner call
        // throws; each argument appears through its ToString.
        var arguments =
            $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} " +
            $"Eldeza.Collaboration.Merge.Data.IMergeConflict conflict = {conflict} ";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        // Started after the entry log, so the measured time covers the inner call and not the
        // logging.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _inner.GetData(readAccess, conflict);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw rethrows with the original stack trace, so the exception reaches
            // callers unchanged apart from the warning entry.
            throw;
        }
    }
}
