/*
 * Wraps an IPropertyFilterTranslator for DwgViewTemplatePropertyFilter so each Translate call is
 * logged and timed. The input expression's text goes into a Debug entry, and the inner translator
 * runs under a Stopwatch. Its ITranslatedPropertyFilter result is then logged with the elapsed
 * whole milliseconds, while an exception is logged as a Warning and rethrown unchanged.
 */
using System;
using System.Text;

using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDwgViewTemplatePropertyFilterTranslator : IPropertyFilterTranslator<Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter>
{
    /// <summary>
    /// The generic argument is fixed, so this wrapper only stands in for translators of
    /// DwgViewTemplatePropertyFilter; the Guard checks on both arguments run before the fields are
    /// set.
    /// </summary>
    internal CallLoggerForDwgViewTemplatePropertyFilterTranslator(IPropertyFilterTranslator<Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    readonly IPropertyFilterTranslator<Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter> __item0;
    readonly ILogger _logger;

    public ITranslatedPropertyFilter<Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter> Translate(Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter initialExpression)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplatePropertyFilterTranslator.Translate";

        var methodArgs = new StringBuilder();
        // A null initialExpression prints as empty text after "= ", since interpolation turns null
        // into an empty string.
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.DwgViewTemplatePropertyFilter initialExpression = {initialExpression} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Translate(initialExpression);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace, so callers of Translate see the same
            // exception the inner translator raised.
            throw;
        }
    }
}
