/*
 * Adds Debug and Warning tracing around a wrapped expression substring DTO converter and forwards
 * every call to it unchanged. Each of ToDto, FromDto and the ValueType getter logs its arguments
 * on entry, times the inner call with a Stopwatch, logs the returned value with the elapsed
 * milliseconds, and rethrows any exception after logging it at Warning. The inner converter and
 * logger are given once through the constructor and are never replaced.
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

// DebuggerStepThrough keeps the debugger from halting inside these forwarding members.
[DebuggerStepThrough]
[InterceptorProxyClass]
#pragma warning disable CS0108
internal sealed class
    CallLoggerForEditorTextPropertyFilterExpressionSubstringDtoConverter : IExpressionSubstringDtoConverter
#pragma warning restore CS0108
{
    /// <summary>
    /// The inner converter; this wrapper adds logging only and passes its results and exceptions
    /// back as they are.
    /// </summary>
    private readonly IExpressionSubstringDtoConverter _toInterceptItem0;

    private readonly ILogger _logger;

    internal CallLoggerForEditorTextPropertyFilterExpressionSubstringDtoConverter(
        IExpressionSubstringDtoConverter __value, ILogger logger)
    {
        // Null checks run before the fields are assigned, so a missing dependency throws here
        // instead of on the first call.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _toInterceptItem0 = __value;
    }

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        // A fixed method name string is logged; it does not change with the runtime type of the
        // inner converter.
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorTextPropertyFilterExpressionSubstringDtoConverter.ToDto";
        var __traceArguments = new global::System.Text.StringBuilder();
        // Each argument is interpolated through its ToString; a null context yields an empty
        // value, as in "context =  ".
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        // The stopwatch is started after the entry log, so logging time is not part of the
        // measurement.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.ToDto(value, context);
            // Stopping before the result log keeps ElapsedMilliseconds limited to the inner ToDto
            // call.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // Exceptions are logged at Warning and destructured; the elapsed time is not logged on
            // failure.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            // Bare throw keeps the original exception object and stack trace for the caller.
            throw;
        }
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorTextPropertyFilterExpressionSubstringDtoConverter.FromDto";
        // Same tracing as ToDto, except that the first argument line names the DTO type received
        // by FromDto.
        var __traceArguments = new global::System.Text.StringBuilder();
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.FromDto(value, context);
            // Measured time covers only the inner FromDto call, not the logging before or after
            // it.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // A failing FromDto is logged at Warning and then rethrown unchanged to the caller.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public Type ValueType
    {
        get
        {
            var __methodName =
                @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorTextPropertyFilterExpressionSubstringDtoConverter.get_ValueType";
            var __traceArguments = new global::System.Text.StringBuilder();
            // With no arguments to append, the builder stays empty and the entry log shows an
            // empty Arguments value.
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = _toInterceptItem0.ValueType;
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                    __stopwatch.ElapsedMilliseconds);
                // The type read from the inner converter is returned as is; every read of
                // ValueType is timed and logged.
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
