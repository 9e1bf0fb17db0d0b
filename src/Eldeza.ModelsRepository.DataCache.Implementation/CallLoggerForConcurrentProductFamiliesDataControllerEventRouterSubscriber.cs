/*
 * Logs and times the Subscribe call of a wrapped event router subscriber, writing a Debug entry
 * before and after the call and a Warning before rethrowing any exception.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductFamiliesDataControllerEventRouterSubscriber : IConcurrentEventRouterSubscriber
{
    private readonly IConcurrentEventRouterSubscriber _subscriber;
    private readonly ILogger _logger;

    /// <summary>
    /// Takes the interface directly, so unlike the other wrappers no cast is made here.
    /// </summary>
    internal CallLoggerForConcurrentProductFamiliesDataControllerEventRouterSubscriber(IConcurrentEventRouterSubscriber instance, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentEventRouterSubscriber>(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        _subscriber = instance;
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductFamiliesDataControllerEventRouterSubscriber.Subscribe";
        // With Subscribe as the only member, the logging steps of the Invoke helper pattern are
        // written out inline.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, $"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _subscriber.Subscribe(eventRouter);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrows the original exception unchanged after the Warning.
            throw;
        }
    }
}
