/*
 * Decorates an IConcurrentMergeConflictsResolver with call logging. Each Resolve call is passed
 * unchanged to the wrapped instance. A debug entry listing the arguments is written first. On
 * return, a debug entry gives the elapsed milliseconds. On failure, a warning carries the
 * exception, and the same exception is then rethrown.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMergeConflictsResolver
    : IConcurrentMergeConflictsResolver
{
    private readonly IConcurrentMergeConflictsResolver _value;
    private readonly ILogger _logger;

    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, IMergeConflictResolutionData resolutionData)
    {
        // The logged method name is a fixed string for the wrapped implementation, not taken from
        // the runtime type of _value.
        const string methodName = "Eldeza.Collaboration.Merge.Resolvers.ConcurrentMergeConflictsResolver.Resolve";
        var arguments = new StringBuilder();
        // Arguments are formatted through their own ToString, so a null argument shows as empty
        // text. This class checks no arguments and passes them on as they are.
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess {nameof(repositoryAccess)} = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.IMergeConflictResolutionData {nameof(resolutionData)} = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _value.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception @exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            // A bare throw keeps the original stack trace. On this path the stopwatch is never
            // stopped and no elapsed time is logged.
            throw;
        }
    }

    internal CallLoggerForConcurrentMergeConflictsResolver(IConcurrentMergeConflictsResolver @value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(@value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        this._value = @value;
    }
}
