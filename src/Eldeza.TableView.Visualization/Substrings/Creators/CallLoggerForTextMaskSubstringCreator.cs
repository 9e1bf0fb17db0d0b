/*
 * Logs each call made to a text mask substring creator that takes a string argument, and forwards
 * that call unchanged. Create passes the string and counter names; CreateWithError passes the
 * string only. Each call logs its inputs at debug level, times the wrapped call, and logs the
 * returned substring with whole milliseconds. A failure is logged as a warning and the same
 * exception is rethrown.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Interceptors;
using Eldeza.TableView.Visualization.Substrings.Creators;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTextMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.TextMaskSubstring>
{
    /// <summary>
    /// The text creator that every call is delegated to.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.TextMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForTextMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.TextMaskSubstring> __value,
        ILogger logger)
    {
        // Each guard throws on null, so both fields are non-null for the whole life of the
        // wrapper.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.TextMaskSubstring Create(
        string arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.TextMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        // A null string interpolates as empty text, so a null arg is logged as "string arg = " and
        // is still forwarded unchanged.
        parameters.Append($"string arg = {arg} ");
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // Started after the entry log, so the logged time reflects only the wrapped creator.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // The duration is truncated: a 1.9 ms call is logged as 1.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // The warning records the exception before it continues to the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The bare throw keeps the original stack trace.
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.TextMaskSubstring CreateWithError(
        string arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.TextMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        // CreateWithError logs only its single string argument.
        parameters.Append($"string arg = {arg} ");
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
