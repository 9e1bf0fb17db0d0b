/*
 * Wraps one object that is both a merge controller and disposable, and forwards each call to it
 * unchanged. Around each call it logs the entry at debug level with the formatted arguments, then
 * the return value and the elapsed milliseconds on success. If the call throws, it logs the
 * exception at warning level and rethrows it. The constructor casts the same object into two
 * views: Dispose goes through the disposable view, and every other method goes through the
 * controller view. Each call uses its own string builder and stopwatch, so calls share only the
 * logger and the wrapped object.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's bodies, so stepping into a call
/// lands in the wrapped object's code.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForMergeController : global::Eldeza.ModelsRepository.Merge.IMergeController, IDisposable
{
    /// <summary>
    /// Disposable view of the wrapped object, used only by Dispose.
    /// </summary>
    private readonly IDisposable __item0;
    /// <summary>
    /// Controller view of the same wrapped object, used by every forwarding method except Dispose.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.Merge.IMergeController __item1;

    /// <summary>
    /// The parameter is typed as object, so both casts below are checked only at run time. An
    /// object missing either interface makes construction fail with InvalidCastException.
    /// </summary>
    internal CallLoggerForMergeController(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // The null checks run before the casts, so a null argument raises the guard's error rather
        // than a cast or reference failure later.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IDisposable)__value;
        __item1 = (global::Eldeza.ModelsRepository.Merge.IMergeController)__value;
    }

    /// <summary>
    /// Assigned once in the constructor and shared by every method for the entry, success and
    /// failure log lines.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Nothing is appended to the builder here, so the entry line logs an empty argument string.
    /// </summary>
    public void Dispose()
    {
        // Log lines name the implementing MergeController rather than the interface, and this text
        // is what shows up in the logs.
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.Dispose";
        StringBuilder arguments = new();
        
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // The stopwatch starts after the entry log is written, so logging time is not counted in
        // the reported duration.
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.Dispose();
            
            // The stopwatch is stopped and reported only on success; the failure path logs the
            // exception without any elapsed time.
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see what they would see without the wrapper.
            throw;
        }
    }

    public global::Eldeza.Collaboration.Merge.Data.MergeInitializationResult StartMerge(global::Eldeza.Collaboration.VCS.CommitId commitId, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.StartMerge";
        StringBuilder arguments = new();
        
        // Each argument is appended as "type name = value " with a trailing space, and the value
        // comes from its ToString through interpolation. A null argument formats as an empty
        // string, giving text such as "... repositoryAccess = ".
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId commitId = {commitId} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // The call goes through the controller view and passes the arguments in the same order
            // it received them.
            var __result =  __item1.StartMerge(commitId, repositoryAccess);
            
            __stopwatch.Stop();
            // The result object itself is handed to the logger as the ReturnValue property, so how
            // it is rendered is up to the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    public bool TryGetUnresolvedConflicts(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess, out global::Eldeza.Collaboration.Merge.Data.MergeConflictsOfSameCategory conflicts)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.TryGetUnresolvedConflicts";
        StringBuilder arguments = new();
        
        // The out parameter is not logged, because it has no value until the inner call has run.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // The out parameter is passed straight through, so the inner controller assigns it and
            // this wrapper never reads or replaces it. Only the bool result reaches the success
            // log.
            var __result =  __item1.TryGetUnresolvedConflicts(sessionId, repositoryAccess, out conflicts);
            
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

    public void ResolveConflict(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, global::Eldeza.Collaboration.Merge.Data.MergeConflictId conflictId, global::Eldeza.Collaboration.Merge.Data.IMergeConflictResolutionData resolutionData, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.ResolveConflict";
        StringBuilder arguments = new();
        
        // All four arguments are rendered through their ToString, so what the log shows for
        // resolutionData depends on that object's own formatting.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeConflictId conflictId = {conflictId} ");arguments.Append($"Eldeza.Collaboration.Merge.Data.IMergeConflictResolutionData resolutionData = {resolutionData} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            
            __item1.ResolveConflict(sessionId, conflictId, resolutionData, repositoryAccess);
            
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    public void UndoResolutionsInCurrentConflictsPack(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, int count, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.UndoResolutionsInCurrentConflictsPack";
        StringBuilder arguments = new();
        
        // The count is logged as a plain number, for example "int count = 3 ", and is passed on
        // unchanged with no range check here.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"int count = {count} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            
            __item1.UndoResolutionsInCurrentConflictsPack(sessionId, count, repositoryAccess);
            
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    public bool TryFinishMerge(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.TryFinishMerge";
        StringBuilder arguments = new();
        
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result =  __item1.TryFinishMerge(sessionId, repositoryAccess);
            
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

    public void Rollback(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.Rollback";
        StringBuilder arguments = new();
        
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            
            __item1.Rollback(sessionId, repositoryAccess);
            
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    public void RollbackTo(global::Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId, global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<global::Eldeza.Collaboration.Merge.Data.MergeConflictId> conflictsPack, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess)
    {
        const string MethodName = @"Eldeza.Collaboration.Merge.MergeController.RollbackTo";
        StringBuilder arguments = new();
        
        // The generic type name is written without the global:: prefix; the set itself is
        // formatted through its ToString.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.MergeSessionId sessionId = {sessionId} ");arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.Collaboration.Merge.Data.MergeConflictId> conflictsPack = {conflictsPack} ");arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            
            __item1.RollbackTo(sessionId, conflictsPack, repositoryAccess);
            
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
