/*
 * Wraps an IConcurrentRepositoryDescriptionRouterSubscriber and logs both of its members, the
 * Subscribe method and the Priority getter. Each writes a debug entry on entry and delegates to
 * the wrapped subscriber under a stopwatch. On return it logs a debug entry with the elapsed
 * milliseconds; on an exception it logs a warning and rethrows. The wrapped subscriber decides
 * what subscribing does and which priority is reported.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Ventilation.Reactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCrossSectionAreasSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentRepositoryDescriptionRouterSubscriber __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentCrossSectionAreasSetter(IConcurrentRepositoryDescriptionRouterSubscriber __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        // Named after ConcurrentCrossSectionAreasSetter, so log entries point at that
        // implementation rather than the wrapper.
        var methodName = $"{nameof(Eldeza)}.{nameof(Ventilation)}.{nameof(Reactors)}.{nameof(ConcurrentCrossSectionAreasSetter)}.{nameof(Subscribe)}";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.Subscribe(router);

            stopwatch.Stop();
            // Subscribe returns nothing, so this exit entry has no return-value placeholder.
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
            // The get_ prefix marks this entry as the property getter rather than a method.
            var methodName = $"{nameof(Eldeza)}.{nameof(Ventilation)}.{nameof(Reactors)}.{nameof(ConcurrentCrossSectionAreasSetter)}.get_{nameof(Priority)}";

            // Left empty because a getter takes no arguments; the entry log then shows an empty
            // argument text.
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item0.Priority;

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
