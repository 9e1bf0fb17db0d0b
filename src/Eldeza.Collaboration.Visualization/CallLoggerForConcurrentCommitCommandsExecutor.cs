/*
 * Wraps another IConcurrentCommitCommandsExecutor and logs every call made through it, forwarding
 * arguments and returning the wrapped executor's result unchanged. For the two task-returning
 * methods the wrapper returns as soon as the inner task is obtained. A continuation attached to
 * that task later logs cancellation, fault or success, with the time from the call to completion.
 * CanCheckout logs its result and duration directly. Exceptions thrown synchronously by the
 * wrapped executor are logged and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Visualization;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCommitCommandsExecutor : IConcurrentCommitCommandsExecutor
{
    private readonly IConcurrentCommitCommandsExecutor _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentCommitCommandsExecutor(IConcurrentCommitCommandsExecutor __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public Task MergeCommitAsync(CommitId commitId, Action<string> errorStringAction)
    {
        // Attaches a continuation that only logs. It is discarded, and the caller receives the
        // original task, not the continuation. Cancellation is checked first, then fault, and
        // anything else counts as success. ExecuteSynchronously asks for it to run on the
        // completing thread, so the stopwatch stops close to completion. For a faulted task the
        // logged exception is the task's aggregate exception.
        void SubscribeOnEndOfTask(Task task, string name, Stopwatch watch)
        {
            task.ContinueWith(completedTask =>
            {
                watch.Stop();
                if (completedTask.IsCanceled)
                {
                    _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
                    return;
                }
                if (completedTask.IsFaulted)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", name, completedTask.Exception);
                    return;
                }
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        string methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitCommandsExecutor.MergeCommitAsync";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId commitId = {commitId} ");
        // A delegate does not override ToString, so this logs the delegate's type name rather than
        // anything about its target.
        arguments.Append($"System.Action<string> errorStringAction = {errorStringAction} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            Task result = _inner.MergeCommitAsync(commitId, errorStringAction);
            // A null task comes straight from the wrapped executor. It is returned to the caller
            // as is, and no completion is ever logged for it.
            if (result != null)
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
            // This covers exceptions thrown before a task is handed back, and it logs at Error,
            // whereas CanCheckout's failure path logs at Warning.
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public bool CanCheckout()
    {
        string methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitCommandsExecutor.CanCheckout";
        StringBuilder arguments = new StringBuilder();
        // CanCheckout takes no parameters, so the logged arguments text is empty.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _inner.CanCheckout();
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

    public Task CheckoutCommitAsync(CommitId commitId, Action<string> errorStringAction)
    {
        // Same completion logging as in MergeCommitAsync, kept as a separate local copy for this
        // method.
        void SubscribeOnEndOfTask(Task task, string name, Stopwatch watch)
        {
            task.ContinueWith(completedTask =>
            {
                watch.Stop();
                if (completedTask.IsCanceled)
                {
                    _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
                    return;
                }
                if (completedTask.IsFaulted)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", name, completedTask.Exception);
                    return;
                }
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, watch.ElapsedMilliseconds);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        string methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitCommandsExecutor.CheckoutCommitAsync";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.VCS.CommitId commitId = {commitId} ");
        arguments.Append($"System.Action<string> errorStringAction = {errorStringAction} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            Task result = _inner.CheckoutCommitAsync(commitId, errorStringAction);
            if (result != null)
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
}
