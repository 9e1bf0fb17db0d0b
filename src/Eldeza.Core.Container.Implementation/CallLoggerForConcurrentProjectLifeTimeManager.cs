/*
 * Wraps an IConcurrentProjectLifeTimeManager and logs every call made through it. On entry it logs
 * the arguments and starts a stopwatch, then forwards the call to the inner manager. It attaches a
 * continuation to the returned task, which logs the elapsed time, the cancellation or the fault
 * once the task finishes. The inner task itself goes back to the caller unchanged, so callers see
 * the same completion and exceptions as without the wrapper. Exceptions thrown before any task
 * exists are logged as errors and rethrown.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Common.Logging;

namespace Eldeza.Core.Container.Implementation
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentProjectLifeTimeManager :
    global::Eldeza.Core.Container.ProjectScope.IConcurrentProjectLifeTimeManager
    {
        /// <summary>
        /// The wrapped manager that every call is forwarded to.
        /// </summary>
        private readonly global::Eldeza.Core.Container.ProjectScope.IConcurrentProjectLifeTimeManager __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are required, and a null throws before any field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentProjectLifeTimeManager(global::Eldeza.Core.Container.ProjectScope.IConcurrentProjectLifeTimeManager __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }

        public global::System.Threading.Tasks.Task BeginLifeTimeAsync(
            global::Eldeza.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration
            )
        {
            // The continuation is not returned, so logging never delays the caller's task.
            // ExecuteSynchronously lets it run on the thread that completes the task. The faulted
            // branch logs the exception but not the elapsed time.
            void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        // completedTask.Exception is the AggregateException that wraps whatever
                        // the task threw.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    }
                    else
                    {
                        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                },
                TaskContinuationOptions.ExecuteSynchronously);
            }
            // A fixed literal naming the implementation type, not the interface, in every log
            // entry for this method.
            var methodName =
            "Eldeza.Core.Container.Implementation.ConcurrentProjectLifeTimeManager.BeginLifeTimeAsync";
            var stringBuilder = new System.Text.StringBuilder();
            // String interpolation calls the configuration's ToString, and a null configuration
            // shows up as empty text.
            stringBuilder.Append($"Eldeza.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration = {projectConfiguration} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName,
            stringBuilder.ToString());
            // The stopwatch starts after the entry log, so the measured time covers the
            // synchronous part of the inner call plus the task's run.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var task = this.__item0.BeginLifeTimeAsync(projectConfiguration);
                // A null task is logged as an error but is still returned to the caller as null.
                if (task == null)
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }
                else
                {
                    SubscribeOnEndOfTask(task, methodName, stopwatch);
                }
                return task;
            }
            catch(Exception exception)
            {
                // Only exceptions thrown before a task is returned land here; faults inside the
                // task reach the continuation instead. A bare throw keeps the original stack
                // trace.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public global::System.Threading.Tasks.Task EndLifeTimeAsync(
            )
        {
            void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    }
                    else
                    {
                        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                },
                TaskContinuationOptions.ExecuteSynchronously);
            }
            var methodName =
            "Eldeza.Core.Container.Implementation.ConcurrentProjectLifeTimeManager.EndLifeTimeAsync";
            // This method takes no arguments, so the builder stays empty and the logged arguments
            // text is empty.
            var stringBuilder = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName,
            stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Same flow as BeginLifeTimeAsync: forward the call, attach logging to the task,
                // and return the task unchanged.
                var task = this.__item0.EndLifeTimeAsync();
                if (task == null)
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }
                else
                {
                    SubscribeOnEndOfTask(task, methodName, stopwatch);
                }
                return task;
            }
            catch(Exception exception)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
