/*
 * Wraps an ICalculatedPressureLossResultsSummarizer so each Summarize call is logged. It writes a
 * debug entry with the formatted argument, then a debug entry with the elapsed milliseconds after
 * the delegated call. If the call throws, it writes a warning with the exception before rethrowing
 * it. The summary itself comes unchanged from the wrapped instance.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Ventilation.Reactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCalculatedPressureLossResultsSummarizer : ICalculatedPressureLossResultsSummarizer
{
    private readonly ICalculatedPressureLossResultsSummarizer __item0;
    private readonly ILogger _logger;

    internal CallLoggerForCalculatedPressureLossResultsSummarizer(ICalculatedPressureLossResultsSummarizer __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public ReadOnlyDictionary<ProductInstanceId, PressureLossCalculationResult> Summarize(PressureLossCalculatedData pressureLossCalculatedData)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(Ventilation)}.{nameof(Reactors)}.{nameof(CalculatedPressureLossResultsSummarizer)}.{nameof(Summarize)}";

        var arguments = new StringBuilder();
        // The argument is interpolated, so its ToString output appears in the entry log.
        arguments.Append($"Eldeza.Ventilation.Reactors.PressureLossCalculatedData pressureLossCalculatedData = {pressureLossCalculatedData} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Summarize(pressureLossCalculatedData);

            stopwatch.Stop();
            // The returned dictionary is not formatted; the fixed text is logged as the return
            // value, so only timing is recorded about the result.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrown with a bare throw, so callers get the same exception and stack trace.
            throw;
        }
    }
}
