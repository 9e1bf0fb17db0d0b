/*
 * Wraps another ICommitContextMenuCommandsProvider and logs each Create call around the delegated
 * call. It logs the arguments at Debug before the call, then the returned list and elapsed
 * milliseconds at Debug after it. Any exception is logged at Warning and rethrown unchanged. The
 * wrapped instance and logger are fixed at construction, so the wrapper adds logging without
 * altering results or exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Visualization;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCommitContextMenuCommandsProvider : ICommitContextMenuCommandsProvider
{
    private readonly ICommitContextMenuCommandsProvider _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are checked before any field is set, so a null wrapped provider or logger
    /// fails construction with an argument exception rather than a later null dereference.
    /// </summary>
    internal CallLoggerForCommitContextMenuCommandsProvider(ICommitContextMenuCommandsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public IReadOnlyList<ContextMenuItem> Create(CommitId commitId, BranchId branchId, string branchName, CommitStatus commitStatus, CommitsCollection allCommitsCollection, ConstantDictionary<BranchId, Branch> allBranches)
    {
        string methodName = "Eldeza.Collaboration.Visualization.CommitContextMenuCommandsProvider.Create";
        // Each argument is rendered through string interpolation, so its text depends on that
        // type's ToString, and a null value prints as empty. The whole string is built even when
        // Debug output is filtered out.
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId commitId = {commitId} ");
        arguments.Append($"Eldeza.Collaboration.VCS.BranchId? branchId = {branchId} ");
        arguments.Append($"string branchName = {branchName} ");
        arguments.Append($"Eldeza.Collaboration.Visualization.CommitStatus commitStatus = {commitStatus} ");
        arguments.Append($"Eldeza.Collaboration.Visualization.CommitsCollection allCommitsCollection = {allCommitsCollection} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.Collaboration.VCS.BranchId, Eldeza.Collaboration.VCS.Branch> allBranches = {allBranches} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IReadOnlyList<ContextMenuItem> result = _inner.Create(commitId, branchId, branchName, commitStatus, allCommitsCollection, allBranches);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // No elapsed time is logged on this path, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
