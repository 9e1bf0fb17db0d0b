/*
 * Wraps another IConcurrentCommitRepresentationCreator and logs each Create call. All ten
 * arguments are logged at Debug, followed by the returned representation and elapsed milliseconds
 * at Debug. Any exception is logged at Warning and rethrown. The call is forwarded with the
 * arguments unchanged and in the same order, and the result is returned as received.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Visualization;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCommitRepresentationCreator : IConcurrentCommitRepresentationCreator
{
    private readonly IConcurrentCommitRepresentationCreator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// A null wrapped creator or logger is rejected before either field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentCommitRepresentationCreator(IConcurrentCommitRepresentationCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public CommitRepresentation Create(CommitId commitId, BranchId branchId, string message, string branchName, int transactionsCount, bool isCommitExpanded, CommitStatus commitStatus, CommitsCollection allCommitsCollection, ConstantDictionary<BranchId, Branch> allBranches, ICommitContextMenuCommandsProvider contextMenuCommandsProvider)
    {
        string methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitRepresentationCreator.Create";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId commitId = {commitId} ");
        arguments.Append($"Eldeza.Collaboration.VCS.BranchId? branchId = {branchId} ");
        arguments.Append($"string message = {message} ");
        arguments.Append($"string branchName = {branchName} ");
        arguments.Append($"int transactionsCount = {transactionsCount} ");
        arguments.Append($"bool isCommitExpanded = {isCommitExpanded} ");
        arguments.Append($"Eldeza.Collaboration.Visualization.CommitStatus commitStatus = {commitStatus} ");
        arguments.Append($"Eldeza.Collaboration.Visualization.CommitsCollection allCommitsCollection = {allCommitsCollection} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.Collaboration.VCS.BranchId, Eldeza.Collaboration.VCS.Branch> allBranches = {allBranches} ");
        // The context menu provider is only formatted and forwarded here; this wrapper never calls
        // it itself.
        arguments.Append($"Eldeza.Collaboration.Visualization.ICommitContextMenuCommandsProvider contextMenuCommandsProvider = {contextMenuCommandsProvider} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the argument text has been built and logged, so formatting
        // cost is not counted in the reported time. It is stopped only on the success path.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            CommitRepresentation result = _inner.Create(commitId, branchId, message, branchName, transactionsCount, isCommitExpanded, commitStatus, allCommitsCollection, allBranches, contextMenuCommandsProvider);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure no elapsed time is logged, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
