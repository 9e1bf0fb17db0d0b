/*
 * Puts call logging in front of a new-line mask substring creator whose main argument is the None
 * value. Create also takes counter names; CreateWithError takes only the None argument. Every call
 * logs its inputs, forwards them to the wrapped creator, and logs either the returned substring
 * with the time taken or, as a warning, the thrown exception before rethrowing it.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Functional;
using Eldeza.Interceptors;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNewLineMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.NewLineMaskSubstring>
{
    /// <summary>
    /// The wrapped new-line creator; it is fixed at construction and holds all the real behaviour.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.NewLineMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNewLineMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.Functional.None, Eldeza.TableView.Visualization.Substrings.NewLineMaskSubstring> __value,
        ILogger logger)
    {
        // The guards reject null dependencies up front, so later calls can rely on both fields.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.NewLineMaskSubstring Create(
        Eldeza.Functional.None arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.NewLineMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        parameters.Append($"Eldeza.Functional.None arg = {arg} ");
        // Counter names are interpolated through ToString, so their logged form depends entirely
        // on that type's own text.
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // The timer covers only the forwarded call, because the entry log has already been written
        // by this point.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // If the wrapped creator returns null, the null is logged and returned as is; this
            // wrapper does not check the result.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // The warning is written before the rethrow, so a failed call always leaves a log line
            // even if the caller swallows the exception.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.NewLineMaskSubstring CreateWithError(
        Eldeza.Functional.None arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.NewLineMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        // Only the None argument is logged here, matching the single parameter of CreateWithError.
        parameters.Append($"Eldeza.Functional.None arg = {arg} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            // Forwarded unchanged; the wrapper adds no validation of its own.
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
