/*
 * Logs every call made to a filter-by-property new-line substring creator and forwards it
 * unchanged. Both Create and CreateWithError take a single None value, and the wrapper passes it
 * straight through. Each call writes a debug entry with the argument text, then either a debug
 * entry with the result and duration or a warning carrying the exception. The exception is then
 * rethrown, so callers see exactly what the wrapped creator produced.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Functional;
using Eldeza.Interceptors;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFilterByPropertyNewLineSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.FilterByPropertyNewLineSubstring>
{
    /// <summary>
    /// The wrapped creator; every call on this class is forwarded to it and to nothing else.
    /// </summary>
    private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.FilterByPropertyNewLineSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForFilterByPropertyNewLineSubstringCreator(
        Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.FilterByPropertyNewLineSubstring> __value,
        ILogger logger)
    {
        // Construction fails fast on a missing creator or logger, so the methods below never need
        // a null check.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.FilterByPropertyNewLineSubstring Create(
        Eldeza.Functional.None condition)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.FilterByPropertyNewLineSubstringCreator.Create";
        var parameters = new StringBuilder();
        // The None argument is interpolated like any other value; whatever its ToString returns is
        // what appears in the log.
        parameters.Append($"Eldeza.Functional.None condition = {condition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            // The wrapped call runs inside the try block, so an exception it throws reaches the
            // warning handler below.
            var result = __item0.Create(condition);
            stopWatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The plain throw keeps the original exception and its stack trace instead of starting
            // a new one here.
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.FilterByPropertyNewLineSubstring CreateWithError(
        Eldeza.Functional.None condition)
    {
        // CreateWithError is logged under its own method name, so the two entry points can be told
        // apart in the log.
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.FilterByPropertyNewLineSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        parameters.Append($"Eldeza.Functional.None condition = {condition} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.CreateWithError(condition);
            stopWatch.Stop();

            // ElapsedMilliseconds is read after Stop, so the value logged is the time spent inside
            // the wrapped call only.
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
