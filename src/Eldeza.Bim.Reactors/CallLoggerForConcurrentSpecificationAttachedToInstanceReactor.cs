/*
 * Wraps one concurrent router subscriber so that each call to it is logged with its arguments,
 * duration and outcome. Subscribe and the Priority getter delegate directly to the wrapped
 * instance. Around each call a debug entry marks entry and a stopwatch measures the call. Either a
 * debug entry with the elapsed time or a warning with the exception follows, and the exception is
 * rethrown so callers can still handle it.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Bim.Reactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
// ReSharper disable once UnusedType.Global
internal sealed class CallLoggerForConcurrentSpecificationAttachedToInstanceReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentRepositoryDescriptionRouterSubscriber _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentSpecificationAttachedToInstanceReactor(IConcurrentRepositoryDescriptionRouterSubscriber __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Assigned only after both guards above; the readonly field is never replaced afterwards.
        _inner = __value;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        const string methodName = "Eldeza.Bim.Reactors.ConcurrentSpecificationAttachedToInstanceReactor.Subscribe";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _inner.Subscribe(router);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so calls under one millisecond log as zero.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public SubscriberPriority Priority
    {
        get
        {
            const string methodName = "Eldeza.Bim.Reactors.ConcurrentSpecificationAttachedToInstanceReactor.get_Priority";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var priority = _inner.Priority;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, priority, stopwatch.ElapsedMilliseconds);
                return priority;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace, so the logged warning and the
                // caller's exception describe the same failure.
                throw;
            }
        }
    }
}
