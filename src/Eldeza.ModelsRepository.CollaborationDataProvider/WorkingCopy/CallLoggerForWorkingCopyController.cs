/*
 * Wraps another IWorkingCopyController and forwards each member it implements to that inner
 * controller, writing log entries around every call. Each synchronous member logs a Debug entry
 * with its formatted arguments, times the inner call with a Stopwatch, then logs the result and
 * elapsed milliseconds; on an exception it logs a Warning and rethrows. The three Task-returning
 * members return the inner task untouched and attach a continuation that logs cancellation, fault
 * or completion once that task ends. The two fields set in the constructor are the only shared
 * state, and no member changes them.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Strip;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using global::Prisarix.Common;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
  /// <summary>
  /// Because of DebuggerStepThrough, stepping into a call on this wrapper does not stop inside its
  /// own logging code.
  /// </summary>
  [DebuggerStepThrough]
  [InterceptorProxyClass]
  sealed internal class CallLoggerForWorkingCopyController : IWorkingCopyController
  {
    /// <summary>
    /// Checks both arguments with Guard before storing either, so the wrapper holds one logger and
    /// one forwarding target for its whole lifetime.
    /// </summary>
    internal CallLoggerForWorkingCopyController(IWorkingCopyController __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
    /// <summary>
    /// Inner controller; every member calls it exactly once per invocation and returns its result,
    /// task or out value without changing it.
    /// </summary>
    private readonly IWorkingCopyController __item0;
    /// <summary>
    /// Receives Debug entries for calls and returns, Warning for exceptions from synchronous
    /// members and faulted tasks, and Error for synchronous throws or a null task in the async
    /// members.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// There are no arguments, so the builder stays empty and the Arguments slot logs an empty
    /// string. Elapsed time is reported only on success; the catch path logs the exception without
    /// any duration, and the stopwatch is left running there.
    /// </summary>
    public void SaveLocalChanges()
    {
      // The logged name is this literal text, which names WorkingCopyController rather than this
      // wrapper, so log searches by that name find entries written here.
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.SaveLocalChanges";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        __item0.SaveLocalChanges();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        // A bare throw rethrows the same exception object with its original stack trace, so
        // callers see exactly what the inner controller threw; the Warning is only an extra
        // record.
        throw;
      }
    }

    /// <summary>
    /// Example: Commit("fix layout") logs the Arguments text "string message = fix layout " with
    /// its trailing space; a null message interpolates as empty, giving "string message =  ".
    /// </summary>
    public CommitId Commit(string message)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.Commit";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"string message = {message} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.Commit(message);
        stopwatch.Stop();
        // The CommitId goes to the logger as ReturnValue and is then returned unchanged to the
        // caller.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Each argument adds its own "type name = value " fragment in parameter order, so message
    /// "init" and branchName "feature" give "string message = init string branchName = feature ".
    /// </summary>
    public CommitId CommitInNewBranch(string message, string branchName)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.CommitInNewBranch";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"string message = {message} ");
      stringBuilder.Append($"string branchName = {branchName} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.CommitInNewBranch(message, branchName);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Same shape as Commit: one message argument logged, the inner CommitId logged and returned as
    /// is.
    /// </summary>
    public CommitId AmendCurrentCommit(string message)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.AmendCurrentCommit";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"string message = {message} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.AmendCurrentCommit(message);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Logs both message and branchName before forwarding; the returned CommitId is logged with the
    /// elapsed time only when the inner call returns normally.
    /// </summary>
    public CommitId AmendCurrentCommitInNewBranch(string message, string branchName)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.AmendCurrentCommitInNewBranch";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"string message = {message} ");
      stringBuilder.Append($"string branchName = {branchName} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.AmendCurrentCommitInNewBranch(message, branchName);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The fragment after "targetCommitId = " comes from CommitId's own ToString, so its look
    /// depends on that type. As a void member, the success entry carries only the elapsed time.
    /// </summary>
    public void Checkout(CommitId targetCommitId)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.Checkout";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Collaboration.VCS.CommitId targetCommitId = {targetCommitId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        __item0.Checkout(targetCommitId);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// A StripResult returned by the inner call is logged at Debug whatever it reports; only an
    /// exception reaches the Warning path.
    /// </summary>
    public StripResult TryStrip(CommitId strippedCommitId)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.TryStrip";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Collaboration.VCS.CommitId strippedCommitId = {strippedCommitId} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.TryStrip(strippedCommitId);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// failureReason is written by the inner call and passes straight through to the caller;
    /// neither log entry includes it, so only the bool appears in the log. If the inner call
    /// throws, the rethrow means the caller never gets to read failureReason.
    /// </summary>
    public bool CanMerge(CommitId commitToMergeInLocal, out TransactionsMergeFailureReason failureReason)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.CanMerge";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Collaboration.VCS.CommitId commitToMergeInLocal = {commitToMergeInLocal} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.CanMerge(commitToMergeInLocal, out failureReason);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The TransactionsMergeResult is logged and returned as is, so a merge the result describes as
    /// failed still logs as a normal Debug return.
    /// </summary>
    public TransactionsMergeResult Merge(CommitId commitToMergeInLocal)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.Merge";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Collaboration.VCS.CommitId commitToMergeInLocal = {commitToMergeInLocal} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.Merge(commitToMergeInLocal);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// With no arguments, the call entry shows an empty Arguments value and the return entry shows
    /// the bool.
    /// </summary>
    public bool CanCommitToCurrentBranch()
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.CanCommitToCurrentBranch";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.CanCommitToCurrentBranch();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Same pattern as CanCommitToCurrentBranch, forwarding to the inner amend check.
    /// </summary>
    public bool CanAmendCurrentCommit()
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.CanAmendCurrentCommit";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.CanAmendCurrentCommit();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Same pattern again; the bool answer is logged, then returned.
    /// </summary>
    public bool CanAmendCurrentCommitInNewBranch()
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.CanAmendCurrentCommitInNewBranch";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.CanAmendCurrentCommitInNewBranch();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Unlike the synchronous members, timing and outcome are logged when the returned task
    /// finishes, not when this method returns, because the inner call can hand back a task that is
    /// still running.
    /// </summary>
    public Task PushAllAsync(CancellationToken cancellationToken)
    {
      // Attaches a continuation that runs once the task ends in any state; ExecuteSynchronously
      // asks for it to run on the thread that completes the task. The continuation's own task is
      // discarded, so the caller only ever sees the inner task.
      void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
      {
        task.ContinueWith(completedTask =>
        {
          // This is the Stopwatch started before the inner call, captured by the closure, so the
          // reported time spans from the call until the task ends, including all asynchronous
          // work.
          stopwatch.Stop();
          // Cancellation is tested before fault, so a canceled task is logged at Debug, never as a
          // Warning.
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return;
          }
          if (completedTask.IsFaulted)
          {
            // completedTask.Exception is the AggregateException that wraps the task's failures;
            // reading it also marks those exceptions as observed.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
            return;
          }
          // Reached only when the task ran to completion.
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }, TaskContinuationOptions.ExecuteSynchronously);
      }
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.PushAllAsync";
      StringBuilder stringBuilder = new StringBuilder();
      // CancellationToken does not override ToString, so this fragment shows the type name rather
      // than whether cancellation was requested.
      stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        // If the inner method throws before returning a task, control goes to the catch below and
        // is logged at Error, a stricter level than the Warning used for faults inside the
        // returned task.
        var result = __item0.PushAllAsync(cancellationToken);
        // A null task gets no continuation, so no completion or elapsed-time entry is ever written
        // for this call; the Error entry is the only record, and null is still returned to the
        // caller.
        if (result is not null)
        {
          SubscribeOnEndOfTask(result, methodName, stopwatch);
        }
        else
        {
          _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        // The inner task itself, not the continuation, is returned, so awaiting it yields the
        // inner result, exception or cancellation unchanged.
        return result;
      }
      catch (Exception exception)
      {
        _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Follows PushAllAsync step for step with one extra logged argument; each async member
    /// declares its own copy of SubscribeOnEndOfTask, so a change to the continuation must be made
    /// in all three.
    /// </summary>
    public Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
    {
      void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
      {
        task.ContinueWith(completedTask =>
        {
          stopwatch.Stop();
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return;
          }
          if (completedTask.IsFaulted)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
            return;
          }
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }, TaskContinuationOptions.ExecuteSynchronously);
      }
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.PushToCommitAsync";
      StringBuilder stringBuilder = new StringBuilder();
      // commitToPush is written before the token, matching parameter order.
      stringBuilder.Append($"Eldeza.Collaboration.VCS.CommitId commitToPush = {commitToPush} ");
      stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.PushToCommitAsync(commitToPush, cancellationToken);
        if (result is not null)
        {
          SubscribeOnEndOfTask(result, methodName, stopwatch);
        }
        else
        {
          _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        return result;
      }
      catch (Exception exception)
      {
        _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Same flow as PushAllAsync: the token is logged, the inner task is returned untouched and its
    /// outcome is logged when it ends.
    /// </summary>
    public Task PullAsync(CancellationToken cancellationToken)
    {
      void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
      {
        task.ContinueWith(completedTask =>
        {
          stopwatch.Stop();
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            return;
          }
          if (completedTask.IsFaulted)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
            return;
          }
          _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }, TaskContinuationOptions.ExecuteSynchronously);
      }
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.PullAsync";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.PullAsync(cancellationToken);
        if (result is not null)
        {
          SubscribeOnEndOfTask(result, methodName, stopwatch);
        }
        else
        {
          _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        return result;
      }
      catch (Exception exception)
      {
        _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The configuration is rendered through its ToString, so the log shows whatever that object
    /// formats to, or nothing when it is null.
    /// </summary>
    public void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.SetNewServerConfiguration";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Core.Container.ProjectScope.ICollaborationProjectConfiguration collaborationProjectConfiguration = {collaborationProjectConfiguration} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        __item0.SetNewServerConfiguration(collaborationProjectConfiguration);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The BranchId and new name are both logged before forwarding; nothing is returned, so a
    /// successful rename logs only the elapsed time.
    /// </summary>
    public void RenameBranch(BranchId id, string newName)
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.RenameBranch";
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append($"Eldeza.Collaboration.VCS.BranchId id = {id} ");
      stringBuilder.Append($"string newName = {newName} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        __item0.RenameBranch(id, newName);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The returned configuration object is passed to the logger as ReturnValue and then returned
    /// unchanged.
    /// </summary>
    public ICollaborationProjectConfiguration GetCurrentServerConfiguration()
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.GetCurrentServerConfiguration";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.GetCurrentServerConfiguration();
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// The call and its timing are logged as for the other members, but the returned set never
    /// reaches the log.
    /// </summary>
    public ReadOnlySet<CommitId> GetServerCommitIds()
    {
      string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.GetServerCommitIds";
      StringBuilder stringBuilder = new StringBuilder();
      _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        var result = __item0.GetServerCommitIds();
        stopwatch.Stop();
        // ReturnValue receives this literal text rather than the set, so commit ids from the
        // server do not appear in the log; the set itself is returned unchanged.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }

    /// <summary>
    /// Property reads are logged like method calls under the accessor name
    /// get_RepositoryWorkingCopy, so every read, even one inside a loop, writes two Debug entries.
    /// </summary>
    public RepositoryWorkingCopy RepositoryWorkingCopy
    {
      get
      {
        string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.get_RepositoryWorkingCopy";
        StringBuilder stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
          var result = __item0.RepositoryWorkingCopy;
          stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
          return result;
        }
        catch (Exception exception)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
          throw;
        }
      }
    }

    /// <summary>
    /// Each read of CurrentCommitId is forwarded, timed and logged; no value is cached here, so
    /// successive reads always ask the inner controller again.
    /// </summary>
    public CommitId CurrentCommitId
    {
      get
      {
        string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.get_CurrentCommitId";
        StringBuilder stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
          var result = __item0.CurrentCommitId;
          stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
          return result;
        }
        catch (Exception exception)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
          throw;
        }
      }
    }

    /// <summary>
    /// The bool is read from the inner controller on every access and logged with its elapsed time;
    /// an exception from the inner getter is logged as a Warning and rethrown.
    /// </summary>
    public bool AttachedToServer
    {
      get
      {
        string methodName = "Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy.WorkingCopyController.get_AttachedToServer";
        StringBuilder stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
          var result = __item0.AttachedToServer;
          stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
          return result;
        }
        catch (Exception exception)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
          throw;
        }
      }
    }
  }
}
