/*
 * Logging decorator around an IConcurrentEventRouterSubscriber. Subscribe logs the call and its
 * router argument at debug level, forwards to the wrapped instance, then logs the elapsed
 * milliseconds. If the call throws, it logs the exception as a warning and rethrows it.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Events;
using Prisarix.Common.Logging;
using System.Text;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyDetacher :
    IConcurrentEventRouterSubscriber
{
    private readonly IConcurrentEventRouterSubscriber __item0;

    private readonly ILogger _logger;

    #region .ctors

    internal CallLoggerForConcurrentFamilyDetacher(IConcurrentEventRouterSubscriber
        @__value, ILogger logger)
    {
        _logger = logger;
        __item0 = @__value;
    }

    #endregion

    #region MethodInterceptor call logger

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        // The logged name is fixed to ConcurrentFamilyDetacher.Subscribe, whatever instance is
        // wrapped.
        const string methodName = "Eldeza.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentFamilyDetacher.Subscribe";
        var arguments = new StringBuilder();
        // The router appears in the log through its ToString.
        arguments.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.Subscribe(eventRouter);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace. No elapsed time is logged on failure.
            throw;
        }
    }

    #endregion
}
