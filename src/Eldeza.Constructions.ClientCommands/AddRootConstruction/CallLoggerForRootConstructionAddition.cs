/*
 * Logging proxy for IRootConstructionAddition. It logs the AddAsync call with its product id and
 * forwards it. It then attaches a continuation that logs cancellation, failure or completion time
 * once the returned task ends. The caller gets the wrapped task itself, not the continuation, so
 * awaiting it still observes the original result or exception.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction
{
    [InterceptorProxyClass, DebuggerStepThrough]
    internal sealed class CallLoggerForRootConstructionAddition : IRootConstructionAddition
    {
        private readonly IRootConstructionAddition _addition;
        private readonly ILogger _logger;

        internal CallLoggerForRootConstructionAddition(IRootConstructionAddition addition, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(addition, nameof(addition));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _addition = addition;
        }

        public Task AddAsync(ProductId productId)
        {
            // The stopwatch is started before the call, so the logged time covers both the
            // synchronous start and the wait until the task finishes.
            void SubscribeOnEndOfTask(Task task, string loggedMethodName, Stopwatch taskStopwatch)
            {
                // ExecuteSynchronously asks for the continuation to run on the thread that
                // completes the task; the continuation task itself is neither returned nor
                // awaited.
                task.ContinueWith(completedTask =>
                {
                    taskStopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", loggedMethodName, taskStopwatch.ElapsedMilliseconds);
                        return;
                    }

                    if (completedTask.IsFaulted)
                    {
                        // A faulted task's Exception is an AggregateException that wraps the
                        // actual failures; no elapsed time is logged here.
                        _logger.Warning("{MethodName} throws {@Exception}", loggedMethodName, completedTask.Exception);
                        return;
                    }

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", loggedMethodName, taskStopwatch.ElapsedMilliseconds);
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.RootConstructionAddition.AddAsync";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _addition.AddAsync(productId);
                // A null task gets no continuation; an error entry is logged and the null is
                // returned as it is.
                if (result != null)
                    SubscribeOnEndOfTask(result, methodName, stopwatch);
                else
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);

                return result!;
            }
            catch (Exception exception)
            {
                // Exceptions thrown synchronously by AddAsync are logged at Error level, unlike
                // the Warning level used for a faulted task, and then rethrown.
                _logger.Error("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
