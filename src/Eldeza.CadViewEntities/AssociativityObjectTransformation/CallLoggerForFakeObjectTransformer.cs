/*
 * Wraps another IFakeObjectTransformer and logs each TransformObjects call around it. The argument
 * is logged at debug level before the call, and the result with the elapsed milliseconds after it.
 * Any exception is logged as a warning and rethrown. The inner result is passed through as it is.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable
#nullable disable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFakeObjectTransformer : IFakeObjectTransformer {
    private readonly IFakeObjectTransformer _value;

    private readonly ILogger _logger;

    internal CallLoggerForFakeObjectTransformer(IFakeObjectTransformer __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = __value;
    }

    public TransformedCadObjects TransformObjects(TransformedCadObjects transformedObjects) {
        // The logged name is the wrapped FakeObjectTransformer's method, not this proxy's, so log
        // entries point at the implementation.
        const string MethodName = "Eldeza.CadViewEntities.AssociativityObjectTransformation.FakeObjectTransformer.TransformObjects";

        var arguments = new StringBuilder();
        arguments.Append($"{typeof(TransformedCadObjects)} transformedObjects = {transformedObjects} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        var timer = Stopwatch.StartNew();
        try {
            TransformedCadObjects result = _value.TransformObjects(transformedObjects);
            // The timer is stopped before logging, so the reported time covers only the inner
            // call.
            timer.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, timer.ElapsedMilliseconds);
            return result;
        } catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the original stack trace, so logging never swallows the failure.
            throw;
        }
    }
}
