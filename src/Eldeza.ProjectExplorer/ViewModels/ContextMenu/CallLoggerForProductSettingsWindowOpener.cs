/*
 * Wraps a product settings window opener and logs its asynchronous OpenAsync calls. Arguments are
 * logged at Debug and the inner call is started. A continuation attached to the returned task logs
 * how it ended: cancellation and success at Debug with elapsed milliseconds, a fault at Warning.
 * The caller gets the inner task itself, not the continuation, so awaiting it yields the inner
 * result. A synchronous throw from the inner call is logged at Error and rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

#nullable enable

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForProductSettingsWindowOpener : global::Eldeza.ProjectExplorer.ViewModels.IProductSettingsWindowOpener
    {
        internal CallLoggerForProductSettingsWindowOpener(global::Eldeza.ProjectExplorer.ViewModels.IProductSettingsWindowOpener __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Task OpenAsync(ProductId productId, global::Eldeza.ProjectExplorer.ViewModels.IFamilyDataAccessibilityProvider familyDataAccessibilityProvider, string windowTitle, string configurationHeader)
        {
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProductSettingsWindowOpener.OpenAsync";
            var _arguments = new StringBuilder();
            // All four arguments are written through string interpolation, and null references
            // show as empty text.
            _arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
            _arguments.Append($"Eldeza.ProjectExplorer.ViewModels.IFamilyDataAccessibilityProvider familyDataAccessibilityProvider = {familyDataAccessibilityProvider} ");
            _arguments.Append($"string windowTitle = {windowTitle} ");
            _arguments.Append($"string configurationHeader = {configurationHeader} ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var _result = __item0.OpenAsync(productId, familyDataAccessibilityProvider, windowTitle, configurationHeader);
                // A null task cannot be continued, so it is only reported at Error and returned as
                // is. No completion is ever logged for it.
                if (_result is not null)
                    SubscribeOnEndOfTask(_result, _methodName, _stopwatch);
                else
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", _methodName);

                return _result;

            }
            catch (System.Exception _exception)
            {
                // This branch catches only exceptions thrown before a task is returned. A task
                // that faults later is logged at Warning by the continuation instead.
                _logger.Error("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
            // The continuation task this creates is discarded. The caller never waits on the
            // logging, and the logging never delays the returned task.
            void SubscribeOnEndOfTask(Task task, string methodName, System.Diagnostics.Stopwatch stopwatch)
            {
                // ExecuteSynchronously asks for the logging to run on the thread that completes
                // the task, so the stopwatch stops close to the task's end.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    // Cancellation is checked before faults. A canceled task is logged without an
                    // exception, and a faulted one logs the task's AggregateException rather than
                    // a single inner exception.
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;

                    }
                    else if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        return;
                    }
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
            }
        }

        private readonly global::Eldeza.ProjectExplorer.ViewModels.IProductSettingsWindowOpener __item0;
        private readonly ILogger _logger;
    }
}
