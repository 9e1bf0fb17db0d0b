/*
 * Logging proxy for IConcurrentInstanceValueSetterProvider. GetSetter calls go to the wrapped
 * provider. The requested type is logged at debug before the call, and the returned setter with
 * the elapsed milliseconds after it. A failure is logged as a warning and rethrown unchanged.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInstanceValueSetterProvider
    : IConcurrentInstanceValueSetterProvider
{
    private readonly IConcurrentInstanceValueSetterProvider _value;
    private readonly ILogger _logger;

    public IInstanceValueSetter GetSetter(Type valueType)
    {
        const string methodName =
            "Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue.ConcurrentInstanceValueSetterProvider.GetSetter";
        var arguments = new StringBuilder();
        arguments.Append($"System.Type {nameof(valueType)} = {valueType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The wrapped provider's result is returned as is, so callers get the same setter
            // instance it produced.
            var result = _value.GetSetter(valueType);
            stopwatch.Stop();
            // The setter appears in the log through its own formatting.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception @exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            // No elapsed time is logged when the wrapped call throws.
            throw;
        }
    }

    internal CallLoggerForConcurrentInstanceValueSetterProvider(IConcurrentInstanceValueSetterProvider @value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(@value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        this._value = @value;
    }
}
