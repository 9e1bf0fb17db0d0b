/*
 * Wraps an IConcurrentEventRouterSubscriber so that each Subscribe call is logged at debug level
 * with its argument, timed with a stopwatch and passed on to the wrapped subscriber; a failure is
 * logged as a warning and rethrown.
 */
#pragma warning disable
#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation;

using System;
using System.Text;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyExclusivityViolationDataCacheController : global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber
{
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    private readonly IConcurrentEventRouterSubscriber __item0;
    
    internal CallLoggerForConcurrentFamilyExclusivityViolationDataCacheController(IConcurrentEventRouterSubscriber @__value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        this.__item0 = @__value;
    }
    
    public void Subscribe(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter)
    {
        // The logged name is the controller's Subscribe whatever subscriber instance is wrapped,
        // so log entries name the wrapped call rather than this wrapper.
        const string callId = "Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation.ConcurrentFamilyExclusivityViolationDataCacheController.Subscribe";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
        _logger.Debug("{MethodName} is called {Arguments}", callId, __arguments.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            this.__item0.Subscribe(eventRouter);
            __stopwatch.Stop();
            // Elapsed time is logged only on success; the catch path logs the exception but no
            // duration.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", callId, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", callId, __ex);
            // A bare throw keeps the original stack trace, so callers see the wrapped subscriber's
            // exception as if no wrapper were present.
            throw;
        }
    }
}
