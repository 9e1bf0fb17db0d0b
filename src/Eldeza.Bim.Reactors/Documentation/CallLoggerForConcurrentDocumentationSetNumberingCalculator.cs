/*
 * Wraps another concurrent repository description router subscriber and forwards both of its
 * members to it. Before each call it writes a debug entry, and after each successful return it
 * writes another with the elapsed milliseconds and, for the property, the returned value. When the
 * wrapped call throws, it logs a warning with the exception and rethrows it unchanged, so callers
 * see the same failure as without the wrapper. The only state is the wrapped instance and the
 * logger, both fixed at construction.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members instead of stopping
/// inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDocumentationSetNumberingCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentRepositoryDescriptionRouterSubscriber _baseWrapped;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are rejected when null before being stored, so every member can use the two
    /// fields without further checks.
    /// </summary>
    internal CallLoggerForConcurrentDocumentationSetNumberingCalculator(IConcurrentRepositoryDescriptionRouterSubscriber __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _baseWrapped = __value;
    }

    /// <summary>
    /// Регистрирует подписку
    /// </summary>
    /// <param name="router">
    /// Маршрутизатор для подписки на изменения описаний репозитория моделей, не требует дополнительных данных
    /// </param>
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        // The method name is fixed text and is not taken from the runtime type of the wrapped
        // instance.
        var methodName = "Eldeza.Bim.Reactors.Documentation.ConcurrentDocumentationSetNumberingCalculator.Subscribe";
        var arguments = new StringBuilder();
        // The router is rendered through string interpolation, so its ToString text appears in the
        // log, and a null router produces empty text rather than an exception.
        arguments.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            _baseWrapped.Subscribe(router);
            // The stopwatch is stopped and the time logged only on the success path, so a failing
            // call reports no elapsed time.
            stopwatch.Stop();
            _logger
                .Debug
                (
                    "{MethodName} returns for {ElapsedTime} ms", methodName,
                    stopwatch.ElapsedMilliseconds
                );

        }
        catch (Exception exception)
        {
            _logger
                .Warning("{MethodName} throws {@Exception}", methodName, exception);

            // A bare throw keeps the original exception and its stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Приоритет выполнения подписчика
    /// </summary>
    public SubscriberPriority Priority
    {
        get
        {
            // The getter takes no arguments, so string.Empty fills the Arguments placeholder and
            // the message template stays the same as in Subscribe.
            var methodName = "Eldeza.Bim.Reactors.Documentation.ConcurrentDocumentationSetNumberingCalculator.get_Priority";
            _logger
                .Debug
                (
                    "{MethodName} is called {Arguments}", methodName,
                    string.Empty
                );

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The wrapped property is read once, so the value that is logged is the same value
                // that is returned.
                var priority = _baseWrapped.Priority;
                stopwatch.Stop();
                _logger
                    .Debug
                    (
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                        priority,
                        stopwatch.ElapsedMilliseconds
                    );

                return priority;
            }
            catch (Exception exception)
            {
                _logger
                    .Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
