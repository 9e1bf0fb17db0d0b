/*
 * Wraps another IConcurrentProjectManager and forwards every call to it unchanged. Each call
 * writes a Debug entry when it starts, and another entry with the result and the elapsed
 * milliseconds when it ends. For the synchronous IsProjectOpen the end entry is written inline.
 * For the task-returning methods, a continuation on the returned task logs cancellation, fault or
 * result once the task finishes, so the timing covers the whole asynchronous operation and not
 * just the call that started it. Exceptions thrown while starting a call are logged and rethrown
 * with their original stack, and the wrapper keeps no state beyond the wrapped instance and the
 * logger.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Project
{
    /// <summary>
    /// The debugger steps over these members, so stepping into a call lands in the wrapped
    /// manager's code instead of in the logging.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectManager : IConcurrentProjectManager
    {
        /// <summary>
        /// Wrapped manager that receives every call; set once in the constructor and never null.
        /// </summary>
        private readonly IConcurrentProjectManager __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked before either field is assigned, so a wrapper never exists
        /// around a null manager or logger.
        /// </summary>
        internal CallLoggerForConcurrentProjectManager(IConcurrentProjectManager __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public System.Boolean IsProjectOpen()
        {
            // The logged name refers to ConcurrentProjectManager rather than to this wrapper, so
            // the entries read as calls to the wrapped class.
            string methodName = "Eldeza.Project.ConcurrentProjectManager.IsProjectOpen";
            // The method has no parameters, so the builder stays empty and the Arguments
            // placeholder is logged as an empty string.
            StringBuilder args = new();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());

            // Started after the "is called" entry, so the time spent writing that entry is not
            // counted in the elapsed milliseconds.
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                System.Boolean returnValue = __item0.IsProjectOpen();
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (System.Exception exception)
            {
                // Synchronous failures are logged at Warning, whereas exceptions thrown while
                // starting the task-returning methods are logged at Error; the bare throw keeps
                // the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public System.Threading.Tasks.Task<Eldeza.Project.ProjectManipulationResult> NewAsync(IProjectConfiguration projectConfiguration)
        {
            string methodName = "Eldeza.Project.ConcurrentProjectManager.NewAsync";
            StringBuilder args = new();
            // The configuration is rendered through its ToString(), followed by one trailing
            // space.
            args.Append($"Eldeza.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration = {projectConfiguration} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Local function whose parameters shadow the outer methodName and stopwatch; it
            // attaches the end-of-call logging to the task the wrapped manager returned.
            void SubscribeOnEndOfTask(Task<ProjectManipulationResult> task, string methodName, Stopwatch stopwatch)
            {
                // ExecuteSynchronously lets the continuation run on the thread that completes the
                // task where the scheduler allows, so the stopwatch stops close to completion.
                // Callers get the original task, not the continuation, so the logging never delays
                // or changes what they await.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();

                    // Canceled is checked before faulted, and Result is read only in the last
                    // branch, where the task ran to completion, so reading it cannot throw here.
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        // completedTask.Exception is an AggregateException wrapping the task's
                        // inner exceptions; this entry carries no elapsed time.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    }
                    else
                    {
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            try
            {
                Task<Eldeza.Project.ProjectManipulationResult> returnValue = __item0.NewAsync(projectConfiguration);

                // A null task cannot take a continuation, so it is logged at Error, handed back to
                // the caller as is, and no end entry is written.
                if (returnValue != null)
                {
                    SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }


                return returnValue;
            }
            catch (System.Exception exception)
            {
                // Covers only exceptions thrown synchronously before a task is returned; failures
                // inside the task reach the continuation instead.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public System.Threading.Tasks.Task<Eldeza.Project.ProjectManipulationResult> OpenAsync(IProjectConfiguration projectConfiguration)
        {
            string methodName = "Eldeza.Project.ConcurrentProjectManager.OpenAsync";
            StringBuilder args = new();
            // Same argument rendering as in NewAsync.
            args.Append($"Eldeza.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration = {projectConfiguration} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Same continuation as in NewAsync: canceled, faulted and completed tasks each get
            // their own entry.
            void SubscribeOnEndOfTask(Task<ProjectManipulationResult> task, string methodName, Stopwatch stopwatch)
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
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            try
            {
                Task<Eldeza.Project.ProjectManipulationResult> returnValue = __item0.OpenAsync(projectConfiguration);

                // As in NewAsync, a null task is logged and returned without an end entry.
                if (returnValue != null)
                {
                    SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }


                return returnValue;
            }
            catch (System.Exception exception)
            {
                // Only exceptions thrown before a task exists land here.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public System.Threading.Tasks.Task<Eldeza.Project.ProjectManipulationResult> CloseAsync()
        {
            string methodName = "Eldeza.Project.ConcurrentProjectManager.CloseAsync";
            // No parameters, so Arguments is logged empty.
            StringBuilder args = new();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Same continuation as in NewAsync.
            void SubscribeOnEndOfTask(Task<ProjectManipulationResult> task, string methodName, Stopwatch stopwatch)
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
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            try
            {
                Task<Eldeza.Project.ProjectManipulationResult> returnValue = __item0.CloseAsync();

                // A null task gets no continuation and no end entry.
                if (returnValue != null)
                {
                    SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }


                return returnValue;
            }
            catch (System.Exception exception)
            {
                // Synchronous start-up failures only; task failures are logged by the
                // continuation.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public System.Threading.Tasks.Task<Eldeza.Project.ProjectManipulationResult> CloseIfOpenAsync()
        {
            string methodName = "Eldeza.Project.ConcurrentProjectManager.CloseIfOpenAsync";
            // No parameters, so Arguments is logged empty.
            StringBuilder args = new();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Same continuation as in NewAsync.
            void SubscribeOnEndOfTask(Task<ProjectManipulationResult> task, string methodName, Stopwatch stopwatch)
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
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                    }
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            try
            {
                Task<Eldeza.Project.ProjectManipulationResult> returnValue = __item0.CloseIfOpenAsync();

                // A null task gets no continuation and no end entry.
                if (returnValue != null)
                {
                    SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }


                return returnValue;
            }
            catch (System.Exception exception)
            {
                // Synchronous start-up failures only; task failures are logged by the
                // continuation.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

    }
}
