/*
 * Wraps another counter mask substring creator and logs each call to it. Before the call it logs
 * the arguments; afterwards it logs either the result with the elapsed time, or the exception. It
 * implements the same creator interface and forwards Create and CreateWithError unchanged, so it
 * can stand wherever the wrapped creator is expected. Results and exceptions pass through
 * untouched; the only addition is logging.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCounterMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.InstanceId, Eldeza.TableView.Visualization.Substrings.CounterMaskSubstring>
{
    /// <summary>
    /// The creator that does the real work. It is set once in the constructor and never replaced.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.InstanceId, Eldeza.TableView.Visualization.Substrings.CounterMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForCounterMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.InstanceId, Eldeza.TableView.Visualization.Substrings.CounterMaskSubstring> __value,
        ILogger logger)
    {
        // Both dependencies are required; a null for either throws before any field is assigned.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.CounterMaskSubstring Create(
        Eldeza.ModelsRepository.DataProvider.InstanceId arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        // The logged name is this fixed text rather than the wrapper's own type name, so log lines
        // read as calls on the wrapped creator.
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.CounterMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        // Each argument is rendered through interpolation, that is, through its ToString. For
        // example, an id printing as 42 yields "…InstanceId arg = 42 ", and the trailing space
        // separates it from the next argument.
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId arg = {arg} ");
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // The timer starts after the entry log is written, so the cost of that log is not counted
        // in the reported time.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // ElapsedMilliseconds is a whole number of milliseconds, truncated, so a 0.8 ms call
            // is logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // On this path the timer is left running and no time is logged. The bare throw
            // rethrows the original exception with its stack trace kept.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.CounterMaskSubstring CreateWithError(
        Eldeza.ModelsRepository.DataProvider.InstanceId arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.CounterMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId arg = {arg} ");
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
