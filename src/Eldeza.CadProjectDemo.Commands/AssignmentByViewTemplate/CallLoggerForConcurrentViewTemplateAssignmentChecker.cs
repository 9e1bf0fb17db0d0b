/*
 * Wraps another IConcurrentViewTemplateAssignmentChecker and logs every IsAlreadyApplied call
 * around it. Before delegating it logs the method name and formatted arguments at Debug level.
 * After a normal return it logs the result and the elapsed milliseconds at Debug level. If the
 * call throws, it logs the exception at Warning level and rethrows it. The wrapped instance makes
 * every decision; this class only observes.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.Editor.Basic.Events.Views;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate;

[System.Diagnostics.DebuggerStepThrough]
[Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentViewTemplateAssignmentChecker : IConcurrentViewTemplateAssignmentChecker
{
    private readonly IConcurrentViewTemplateAssignmentChecker __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentViewTemplateAssignmentChecker(IConcurrentViewTemplateAssignmentChecker __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsAlreadyApplied(ViewTemplateAssignment assignment, ViewId viewId, ProductInstanceId id)
    {
        // The name is built at compile time from nameof parts and always names
        // ConcurrentViewTemplateAssignmentChecker, whichever implementation is actually wrapped.
        const string methodName = $"{nameof(Eldeza)}.{nameof(Eldeza.CadProjectDemo)}.{nameof(Eldeza.CadProjectDemo.Commands)}.{nameof(AssignmentByViewTemplate)}.{nameof(ConcurrentViewTemplateAssignmentChecker)}.{nameof(IsAlreadyApplied)}";

        var argumentsBuilder = new System.Text.StringBuilder();
        // Each argument is rendered through its ToString by interpolation, followed by a trailing
        // space, so the three entries run together on one line.
        argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.Views.ViewTemplateAssignment {nameof(assignment)} = {assignment} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {viewId} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId {nameof(id)} = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item0.IsAlreadyApplied(assignment, viewId, id);
            // The timer is read only on the success path, so a failing call logs no elapsed time.
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the inner failure as if
            // unwrapped.
            throw;
        }
    }
}
