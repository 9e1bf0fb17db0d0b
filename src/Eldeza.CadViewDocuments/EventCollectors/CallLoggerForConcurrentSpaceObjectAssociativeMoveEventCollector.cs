/*
 * Logs calls to an event subscriber that receives associative space object move events, forwarding
 * OnRaise to the wrapped subscriber. The wrapped object is taken as object and cast to both the
 * plain and the typed subscriber interface. A value that implements only one of them makes the
 * constructor throw InvalidCastException.
 */
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Editor.Basic.Events.Moving;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentSpaceObjectAssociativeMoveEventCollector : IConcurrentEventSubscriber<Object , AssociativeMoveSpaceObjectEventArgs , IPublicationOnUiIdleStrategy , IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
    private readonly Prisarix.Common.Logging.ILogger _logger;


    internal CallLoggerForConcurrentSpaceObjectAssociativeMoveEventCollector(object __value, 
         Prisarix.Common.Logging.ILogger logger
)
    {
        Guard.ThrowIf.Argument.IsNull(__value , nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger , nameof(logger));
        _logger = logger;
        // This is a direct cast, not as, so a wrong type fails here with an exception instead of
        // leaving a null field.
        __item0 = (IConcurrentEventSubscriber)__value;
        __item1 = (IConcurrentEventSubscriber<Object , AssociativeMoveSpaceObjectEventArgs , IPublicationOnUiIdleStrategy , IAnyThreadExecutorStrategy>)__value;
    }

    #region IConcurrentEventSubscriber<Object , AssociativeMoveSpaceObjectEventArgs , IPublicationOnUiIdleStrategy , IAnyThreadExecutorStrategy>
    public System.Threading.Tasks.Task OnRaise(
               EventPack<AssociativeMoveSpaceObjectEventArgs> pack)
    {
        // The logged name is the wrapped collector's OnRaise, not this wrapper's.
        const string __methodName = "Eldeza.CadViewDocuments.EventCollectors.ConcurrentSpaceObjectAssociativeMoveEventCollector.OnRaise";
        var __argumentsStringBuilder = new System.Text.StringBuilder();
        __argumentsStringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.Editor.Basic.Events.Moving.AssociativeMoveSpaceObjectEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only the synchronous part of OnRaise is timed. The Task is logged as soon as it is
            // returned, not when it completes, and a failure inside the Task after that does not
            // reach this catch.
            System.Threading.Tasks.Task __returnValue = __item1.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
           // Exceptions thrown synchronously by the wrapped OnRaise are logged as a Warning and
           // rethrown with their stack trace.
           _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Object , AssociativeMoveSpaceObjectEventArgs , IPublicationOnUiIdleStrategy , IAnyThreadExecutorStrategy> __item1;
    #endregion
}
