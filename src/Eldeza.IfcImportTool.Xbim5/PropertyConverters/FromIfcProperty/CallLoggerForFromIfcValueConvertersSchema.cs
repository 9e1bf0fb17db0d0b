/*
 * Wraps another IFC value converter schema and logs each TryGetConverter call. The argument is
 * logged at debug level before the call is forwarded, then the result and elapsed milliseconds
 * after it returns. The inner result and converter are passed back unchanged. An exception is
 * logged as a warning and rethrown. Both the inner schema and the logger must be non-null when the
 * wrapper is built.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Logging;
namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForFromIfcValueConvertersSchema : IFromIfcValueConvertersSchema
{
    /// <summary>
    /// The wrapped schema that every call is forwarded to.
    /// </summary>
    private readonly IFromIfcValueConvertersSchema __item0;

    private readonly ILogger _logger;

    internal CallLoggerForFromIfcValueConvertersSchema(IFromIfcValueConvertersSchema __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    /// <inheritdoc />
    public bool TryGetConverter(System.Type propertyType, [MaybeNullWhen(false)] out IFromIfcValueConverter propertyConverter)
    {
        // The logged name is the wrapped schema's method, not this wrapper's, so log entries read
        // as calls to the real schema.
        var methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.FromIfcValueConvertersSchema.TryGetConverter";
        var sb = new System.Text.StringBuilder();
        sb.Append("System.Type propertyType = ");
        // Append(object) writes the type's ToString(); a null type appends nothing, so the
        // argument text is left empty.
        sb.Append(propertyType);
        sb.Append(" ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryGetConverter(propertyType, out propertyConverter);
            // The stopwatch is stopped before logging, so the logged time covers only the inner
            // call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }
}
