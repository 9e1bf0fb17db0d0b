/*
 * Wraps a merge preconditions validator and forwards Validate to it. It logs the call with its two
 * commit ids and the repository access at debug level, then the returned notifications and the
 * elapsed milliseconds. If Validate throws, it logs the exception at warning level and rethrows
 * it. Unlike the controller wrapper, it takes the validator already typed, so there is no run-time
 * cast and no disposal forwarding.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForMergePreconditionsAggregateValidator : global::Eldeza.Collaboration.Merge.IMergePreconditionsAggregateValidator
{
    private readonly global::Eldeza.Collaboration.Merge.IMergePreconditionsAggregateValidator __item0;

    /// <summary>
    /// Both arguments are required. A null value or logger fails in the guard before any field is
    /// set.
    /// </summary>
    internal CallLoggerForMergePreconditionsAggregateValidator(global::Eldeza.Collaboration.Merge.IMergePreconditionsAggregateValidator __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    public global::Eldeza.Collaboration.Merge.Data.MergeInitializationNotifications Validate(global::Eldeza.Collaboration.VCS.CommitId localCommit, global::Eldeza.Collaboration.VCS.CommitId otherCommit, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergePreconditionsAggregateValidator.Validate";
        StringBuilder arguments = new();
        
        // Both commits are rendered as "type name = value " with a trailing space, so local and
        // other commit appear in that order in the entry line.
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId localCommit = {localCommit} ");arguments.Append($"Eldeza.Collaboration.VCS.CommitId otherCommit = {otherCommit} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // Only the time spent inside the inner Validate is measured, because the stopwatch
            // starts after the entry log.
            var __result =  __item0.Validate(localCommit, otherCommit, repositoryAccess);
            
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
