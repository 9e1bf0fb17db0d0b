/*
 * Wraps a sum mask substring creator, whose input is a summation kind, so that every call is
 * logged. Create forwards the summation kind with counter names, and CreateWithError forwards the
 * summation kind alone. Before each call the arguments are logged. After a success the result and
 * elapsed milliseconds are logged. A thrown exception is logged as a warning and rethrown
 * unchanged. Callers get exactly the wrapped creator's results.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSumMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.BasicData.SummationKind, Eldeza.TableView.Visualization.Substrings.SumMaskSubstring>
{
    /// <summary>
    /// The sum creator that receives every forwarded call.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.BasicData.SummationKind, Eldeza.TableView.Visualization.Substrings.SumMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForSumMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.BasicData.SummationKind, Eldeza.TableView.Visualization.Substrings.SumMaskSubstring> __value,
        ILogger logger)
    {
        // Both dependencies must be present; construction throws on a null and never yields a
        // wrapper with a missing field.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.SumMaskSubstring Create(
        Eldeza.ModelsRepository.BasicData.SummationKind arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.SumMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        // The summation kind is logged through its ToString, so the entry shows whatever text that
        // type produces for the value.
        parameters.Append($"Eldeza.ModelsRepository.BasicData.SummationKind arg = {arg} ");
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // The stopwatch starts after the entry log, so only the forwarded call is timed.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // The result and the truncated whole-millisecond time are logged together, for example
            // 3 for a call lasting 3.6 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // On failure no elapsed time is logged, and the timer is simply left running until it
            // is discarded.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw keeps the caller's exception identical to the one the
            // wrapped creator raised.
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.SumMaskSubstring CreateWithError(
        Eldeza.ModelsRepository.BasicData.SummationKind arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.SumMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        // Only the summation kind is recorded, because CreateWithError takes no counter names.
        parameters.Append($"Eldeza.ModelsRepository.BasicData.SummationKind arg = {arg} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.CreateWithError(arg);
            stopWatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
