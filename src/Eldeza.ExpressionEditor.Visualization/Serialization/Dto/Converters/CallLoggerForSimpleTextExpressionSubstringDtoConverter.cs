/*
 * Traces calls to a wrapped expression substring DTO converter and passes them through unchanged.
 * ToDto, FromDto and the ValueType getter each log an entry line with arguments at Debug, measure
 * the inner call with a Stopwatch, and log the result with elapsed milliseconds. If the inner call
 * throws, they log the exception at Warning and rethrow it. Its only state is the inner converter
 * and the logger, both fixed by the constructor.
 */
using System;
using System.Diagnostics;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

// DebuggerStepThrough lets stepping in the debugger skip over these forwarding members.
[DebuggerStepThrough]
[InterceptorProxyClass]
#pragma warning disable CS0108
internal sealed class
    CallLoggerForSimpleTextExpressionSubstringDtoConverter : IExpressionSubstringDtoConverter
#pragma warning restore CS0108
{
    /// <summary>
    /// Converter that does the real work; this class only logs around its calls.
    /// </summary>
    private readonly IExpressionSubstringDtoConverter _toInterceptItem0;

    private readonly ILogger _logger;

    internal CallLoggerForSimpleTextExpressionSubstringDtoConverter(
        IExpressionSubstringDtoConverter __value, ILogger logger)
    {
        // Both dependencies are null-checked before assignment, so misuse fails at construction.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _toInterceptItem0 = __value;
    }

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        // The logged method name is a constant literal and does not follow the inner converter's
        // runtime type.
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.SimpleTextExpressionSubstringDtoConverter.ToDto";
        var __traceArguments = new global::System.Text.StringBuilder();
        // Arguments are written through interpolation and ToString; a null context shows as an
        // empty value after "context = ".
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        // The timer starts after the entry log, so that log is not included in the measurement.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.ToDto(value, context);
            // Stopping here leaves the result log out of ElapsedMilliseconds, which then covers
            // the inner ToDto only.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // On failure the exception is logged at Warning and destructured; no timing is logged
            // on this path.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            // Bare throw passes the original exception and stack trace on to the caller.
            throw;
        }
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.SimpleTextExpressionSubstringDtoConverter.FromDto";
        // Same tracing as ToDto, with the first argument line naming the DTO type that FromDto
        // receives.
        var __traceArguments = new global::System.Text.StringBuilder();
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.FromDto(value, context);
            // The elapsed time reflects only the inner FromDto call.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // FromDto failures are logged at Warning and then rethrown unchanged.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public Type ValueType
    {
        get
        {
            var __methodName =
                @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.SimpleTextExpressionSubstringDtoConverter.get_ValueType";
            var __traceArguments = new global::System.Text.StringBuilder();
            // The getter has no arguments, so the entry log carries an empty Arguments value.
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = _toInterceptItem0.ValueType;
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                    __stopwatch.ElapsedMilliseconds);
                // The Type comes straight from the inner converter; every read is separately timed
                // and logged.
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
