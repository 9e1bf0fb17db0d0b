/*
 * Wraps another root-construction replacement dialog and logs each ReplaceAsync call: a debug
 * entry with the argument, then the outcome of the returned task once it ends. The inner dialog
 * does the work; this class forwards the call and returns its task unchanged. Exceptions the inner
 * call throws before returning a task are logged as errors and rethrown.
 */
namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRootConstructionReplacementDialog : Eldeza.Constructions.ClientCommands.ReplaceRootConstruction.IRootConstructionReplacementDialog
{
    private readonly Eldeza.Constructions.ClientCommands.ReplaceRootConstruction.IRootConstructionReplacementDialog __item0;
    private readonly ILogger _logger;

    internal CallLoggerForRootConstructionReplacementDialog(Eldeza.Constructions.ClientCommands.ReplaceRootConstruction.IRootConstructionReplacementDialog __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.__item0 = __value;
    }

    public System.Threading.Tasks.Task ReplaceAsync(Eldeza.ModelsRepository.DataProvider.ProductId productId)
    {
        // Attaches a continuation so the outcome is logged when the task ends, not when
        // ReplaceAsync returns; ExecuteSynchronously runs it on the thread that completes the
        // task.
        void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, Stopwatch stopwatch)
        {
            task.ContinueWith(
                completedTask =>
                {
                    // Stopping here makes the elapsed time span the whole asynchronous run, e.g. a
                    // window left open for 5 s logs about 5000 ms.
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        // A faulted task logs its exception instead of the elapsed time.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    }
                    else
                    {
                        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                },
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
        }

        const string MethodName = "Eldeza.Constructions.ClientCommands.ReplaceRootConstruction.RootConstructionReplacementDialog.ReplaceAsync";

        var argumentsText = new System.Text.StringBuilder();
        argumentsText.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsText.ToString());
        var methodStopwatch = Stopwatch.StartNew();
        try
        {
            System.Threading.Tasks.Task result = this.__item0.ReplaceAsync(productId);
            if (result != null)
            {
                SubscribeOnEndOfTask(result, MethodName, methodStopwatch);
            }
            else
            {
                // A null task is logged and then handed back to the caller as is.
                this._logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", MethodName);
            }
            return result;
        }
        catch (Exception ex)
        {
            // Only exceptions thrown before a task is returned land here; throw; keeps the
            // original stack trace.
            this._logger.Error("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
}
