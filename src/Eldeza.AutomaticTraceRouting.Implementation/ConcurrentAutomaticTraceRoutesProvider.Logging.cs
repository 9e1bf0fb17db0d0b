/*
 * Wraps an IConcurrentAutomaticTraceRoutesProvider with logging that follows the asynchronous call
 * to its end. ProvideRoutesAsync logs the inputs, starts a stopwatch and forwards to the wrapped
 * provider. LogCompletion then attaches a continuation to the returned task, which stops that same
 * stopwatch and logs cancellation, fault or result. The caller receives the inner task itself
 * rather than the continuation, so the logging does not change its outcome.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceRoutesProvider : IConcurrentAutomaticTraceRoutesProvider
{
    private readonly IConcurrentAutomaticTraceRoutesProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTraceRoutesProvider(IConcurrentAutomaticTraceRoutesProvider __value,
        ILogger logger)
    {
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public Task<ConstantList<AutomaticTraceRoute>> ProvideRoutesAsync(
        AutomaticTraceRouteTerminalConnections terminalConnections,
        AutomaticTraceRoutesParameters traceRoutesParameters, IRoutedProductFilter straightElementsFilter,
        ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.{nameof(ConcurrentAutomaticTraceRoutesProvider)}.{nameof(ProvideRoutesAsync)}";
        var logBuilder = new StringBuilder();
        logBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections terminalConnections = {terminalConnections} ");
        logBuilder.Append($"Eldeza.AutomaticTraceRouting.AutomaticTraceRoutesParameters traceRoutesParameters = {traceRoutesParameters} ");
        logBuilder.Append($"Eldeza.JointElementsSelectionProfile.Data.IRoutedProductFilter straightElementsFilter = {straightElementsFilter} ");
        logBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.ProductId> availableJointElementIds = {availableJointElementIds} ");
        logBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, logBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // A synchronous throw from the inner provider reaches the catch below; faults inside
            // the returned task are seen only by LogCompletion.
            var task = __item0.ProvideRoutesAsync(terminalConnections, traceRoutesParameters, straightElementsFilter, availableJointElementIds, cancellationToken);
            // A null task cannot be continued, so it only produces an error entry and is handed
            // back to the caller as is.
            if (task is not null)
            {
                LogCompletion(task, methodName, stopwatch);
            }
            else
            {
                _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
            }

            return task;
        }
        catch (Exception ex)
        {
            // Synchronous throws are logged as errors, whereas faults of the task are logged as
            // warnings in the continuation.
            _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The stopwatch is stopped only inside the continuation, so the logged time spans from the
    /// call until the task finishes.
    /// </summary>
    private void LogCompletion(Task<ConstantList<AutomaticTraceRoute>> task, string methodName, Stopwatch stopwatch)
    {
        // The continuation task is discarded; ExecuteSynchronously asks for it to run on the
        // thread that completes the antecedent.
        task.ContinueWith(completedTask =>
        {
            stopwatch.Stop();

            // Cancellation and fault are checked before Result is read, so reading Result below
            // does not throw; a faulted task's Exception is an AggregateException.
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

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);

        }, TaskContinuationOptions.ExecuteSynchronously);
    }
}
