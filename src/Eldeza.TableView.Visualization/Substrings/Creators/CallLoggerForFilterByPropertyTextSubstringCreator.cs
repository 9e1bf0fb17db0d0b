/*
 * Adds call logging around a filter-by-property text substring creator whose input is a plain
 * string condition. Each of the two creator methods logs its argument, times the forwarded call,
 * and logs the result and elapsed milliseconds. If the wrapped creator throws, the exception is
 * logged as a warning and rethrown as it is, so behaviour apart from logging is the same as
 * calling the wrapped creator directly.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFilterByPropertyTextSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.FilterByPropertyTextSubstring>
{
    /// <summary>
    /// The creator that receives every forwarded call.
    /// </summary>
    private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.FilterByPropertyTextSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForFilterByPropertyTextSubstringCreator(
        Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.TableView.Visualization.Substrings.FilterByPropertyTextSubstring> __value,
        ILogger logger)
    {
        // A null creator or logger is rejected here, so both fields are always set once
        // construction succeeds.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.FilterByPropertyTextSubstring Create(
        string condition)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.FilterByPropertyTextSubstringCreator.Create";
        var parameters = new StringBuilder();
        // Interpolating a null string yields empty text, so a null condition is logged as "string
        // condition = " with nothing after it.
        parameters.Append($"string condition = {condition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // Timing begins after the entry log, so the measured span covers only the forwarded call.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(condition);
            stopWatch.Stop();

            // The result is passed to the logger as a structured value, next to the truncated
            // millisecond count.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // No elapsed time is recorded when the call fails. The exception itself goes into the
            // warning.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.FilterByPropertyTextSubstring CreateWithError(
        string condition)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.FilterByPropertyTextSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        parameters.Append($"string condition = {condition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            // The same condition string goes to CreateWithError unchanged; this wrapper never
            // alters or checks it.
            var result = __item0.CreateWithError(condition);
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
