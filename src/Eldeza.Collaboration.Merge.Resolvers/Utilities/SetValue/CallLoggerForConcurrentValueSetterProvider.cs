/*
 * Logging proxy for IConcurrentValueSetterProvider. GetSetter is delegated to the wrapped
 * provider, with debug entries before the call for the value type and after it for the returned
 * setter and elapsed milliseconds. A failure becomes a warning, and the exception is rethrown
 * unchanged.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentValueSetterProvider
    : IConcurrentValueSetterProvider
{
    private readonly IConcurrentValueSetterProvider _value;
    private readonly ILogger _logger;

    public IValueSetter GetSetter(Type valueType)
    {
        const string methodName =
            "Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue.ConcurrentValueSetterProvider.GetSetter";
        var arguments = new StringBuilder();
        // The Type is formatted with its own ToString, and a null type shows as empty text.
        arguments.Append($"System.Type {nameof(valueType)} = {valueType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is passed back as the wrapped provider returned it.
            var result = _value.GetSetter(valueType);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception @exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            // A bare throw preserves the original stack trace. Timing is not reported for failed
            // calls.
            throw;
        }
    }

    internal CallLoggerForConcurrentValueSetterProvider(IConcurrentValueSetterProvider @value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(@value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        this._value = @value;
    }
}
