/*
 * Wraps an IMergeSession so that every member call is logged and then passed unchanged to the
 * wrapped session held in __item0. Each method follows the same pattern. It renders its arguments
 * into one text and logs a Debug entry under a fixed member name. It then times the forwarded call
 * with a Stopwatch and logs a second Debug entry with the result, if there is one, and the elapsed
 * milliseconds. If the wrapped call throws, a Warning carrying the exception is logged and the
 * same exception is rethrown, so callers see the wrapped session's behaviour exactly. Besides the
 * two readonly references set in the constructor, the proxy keeps no state of its own.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Collaboration.Merge.Data;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrappers, so stepping into a call made
/// through the interface lands in the wrapped session's code instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMergeSession : IMergeSession
{
    /// <summary>
    /// This is the session that every call is forwarded to; it is fixed for the proxy's life and is
    /// never null once construction succeeds.
    /// </summary>
    private readonly IMergeSession __item0;
    private readonly ILogger _logger;

    internal CallLoggerForMergeSession(IMergeSession __value, ILogger logger)
    {
        // Both guards run before any field is set, so a null argument fails here with the guard's
        // exception instead of surfacing later at the first forwarded call.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = __value;
    }

    public bool TryGetUnresolvedConflicts(
        IMergeRepositoryReadAccess readAccess,
        out MergeConflictsOfSameCategory conflicts)
    {
        // The logged name is this literal string and names MergeSession rather than this proxy
        // class, so log searches must use it; renaming the method does not change it.
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.TryGetUnresolvedConflicts";
        StringBuilder stringBuilder = new StringBuilder();
        // Each argument is appended as "type name = value " using the value's ToString(), and a
        // null reference interpolates as empty text. The out parameter is not rendered because it
        // has no value before the call.
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {(object) readAccess} ");
        // The argument text is built on every call, whatever level the logger lets through.
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        // Timing starts after the entry log, so the measured span covers only the forwarded call.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The wrapped call assigns conflicts directly; the proxy neither inspects nor logs it
            // and records only the bool result.
            bool conflicts1 = this.__item0.TryGetUnresolvedConflicts(readAccess, out conflicts);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole count rounded down, so a call taking 0.7 ms logs 0
            // and one taking 12.9 ms logs 12.
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) conflicts1, (object) stopwatch.ElapsedMilliseconds);
            return conflicts1;
        }
        catch (Exception ex)
        {
            // The {@Exception} placeholder hands the exception object itself to the logger. On
            // this path the stopwatch is never stopped and no elapsed time is written.
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            // A bare throw rethrows the original exception with its stack trace, so callers cannot
            // tell a failure through the proxy from a direct one.
            throw;
        }
    }

    public void ResolveConflict(
        MergeConflictId conflictId,
        IMergeConflictResolutionData resolutionData,
        IMergeRepositoryWriteAccess repositoryAccess)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.ResolveConflict";
        StringBuilder stringBuilder = new StringBuilder();
        // With three parameters, the argument text has three "type name = value " parts in
        // declaration order, each ending in a space.
        stringBuilder.Append($"Eldeza.Collaboration.Merge.Data.MergeConflictId conflictId = {(object) conflictId} ");
        stringBuilder.Append($"Eldeza.Collaboration.Merge.Data.IMergeConflictResolutionData resolutionData = {(object) resolutionData} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {(object) repositoryAccess} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item0.ResolveConflict(conflictId, resolutionData, repositoryAccess);
            stopwatch.Stop();
            // Void members log "returns" with only the elapsed time, since there is no value to
            // record.
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void UndoResolutionsInCurrentConflictsPack(
        int count,
        IMergeRepositoryWriteAccess repositoryAccess)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.UndoResolutionsInCurrentConflictsPack";
        StringBuilder stringBuilder = new StringBuilder();
        // count renders as its decimal digits, for example "int count = 3 "; any range check on
        // count is left to the wrapped session.
        stringBuilder.Append($"int count = {(object) count} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {(object) repositoryAccess} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item0.UndoResolutionsInCurrentConflictsPack(count, repositoryAccess);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public bool TryFinishMerge(IMergeRepositoryReadAccess readAccess)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.TryFinishMerge";
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {(object) readAccess} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool flag = this.__item0.TryFinishMerge(readAccess);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) flag, (object) stopwatch.ElapsedMilliseconds);
            return flag;
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void Rollback(IDataProviderWriteAccess dataWriteAccess)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.Rollback";
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderWriteAccess dataWriteAccess = {(object) dataWriteAccess} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item0.Rollback(dataWriteAccess);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void RollbackTo(
        ConstantSet<MergeConflictId> conflictsPack,
        IDataProviderWriteAccess dataWriteAccess)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSession.RollbackTo";
        StringBuilder stringBuilder = new StringBuilder();
        // The set's own ToString() decides what appears after the equals sign; the long generic
        // type name before it is fixed text.
        stringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.Collaboration.Merge.Data.MergeConflictId> conflictsPack = {(object) conflictsPack} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.DataProviderAccess.IDataProviderWriteAccess dataWriteAccess = {(object) dataWriteAccess} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item0.RollbackTo(conflictsPack, dataWriteAccess);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public MergeSessionId Id
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSession.get_Id";
            StringBuilder stringBuilder = new StringBuilder();
            // Property getters have no parameters, so the builder stays empty and the Arguments
            // slot logs an empty string.
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                MergeSessionId id = this.__item0.Id;
                stopwatch.Stop();
                // The Id is passed to the logger as an object, so how it appears depends on the
                // logger and on the type's formatting.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) id, (object) stopwatch.ElapsedMilliseconds);
                return id;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }

    public MergeSessionConfiguration SessionConfiguration
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSession.get_SessionConfiguration";
            StringBuilder stringBuilder = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                MergeSessionConfiguration sessionConfiguration = this.__item0.SessionConfiguration;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) sessionConfiguration, (object) stopwatch.ElapsedMilliseconds);
                return sessionConfiguration;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }
}
