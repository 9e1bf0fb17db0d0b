/*
 * Logging proxy for IConcurrentReferenceIdToDictionarySetterProvider. Each GetSetter call is
 * forwarded to the wrapped provider, with a debug entry for the key type before it and one for the
 * result and elapsed milliseconds after it. An exception is logged as a warning and rethrown with
 * its stack trace kept.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentReferenceIdToDictionarySetterProvider
    : IConcurrentReferenceIdToDictionarySetterProvider
{
    private readonly IConcurrentReferenceIdToDictionarySetterProvider _value;
    private readonly ILogger _logger;

    public IReferenceIdToDictionarySetter GetSetter(Type keyType)
    {
        // The logged name is fixed text for the wrapped provider's method, not derived at runtime.
        const string methodName =
            "Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary.ConcurrentReferenceIdToDictionarySetterProvider.GetSetter";
        var arguments = new StringBuilder();
        arguments.Append($"System.Type {nameof(keyType)} = {keyType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Whatever the wrapped provider returns is logged and returned unchanged.
            var result = _value.GetSetter(keyType);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception @exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            // The stopwatch is left running on this path, and no duration is written.
            throw;
        }
    }

    internal CallLoggerForConcurrentReferenceIdToDictionarySetterProvider(
        IConcurrentReferenceIdToDictionarySetterProvider @value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(@value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        this._value = @value;
    }
}
