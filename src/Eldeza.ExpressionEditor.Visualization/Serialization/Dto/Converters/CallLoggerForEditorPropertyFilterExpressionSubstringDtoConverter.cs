/*
 * Wraps another expression substring DTO converter and adds call tracing around each of its three
 * members, without changing what they return or throw. ToDto, FromDto and the ValueType getter
 * each log a Debug entry with their arguments, time the forwarded call with a Stopwatch, then log
 * the result and the elapsed milliseconds. On an exception they log a Warning and rethrow it. The
 * wrapped converter and the logger are set once at construction and shared by all three members.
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

// DebuggerStepThrough lets the debugger step through these pass-through members instead of
// stopping inside them.
[DebuggerStepThrough]
[InterceptorProxyClass]
#pragma warning disable CS0108
internal sealed class
    CallLoggerForEditorPropertyFilterExpressionSubstringDtoConverter : IExpressionSubstringDtoConverter
#pragma warning restore CS0108
{
    /// <summary>
    /// Inner converter that every member forwards to; its results and exceptions are handed back
    /// unchanged.
    /// </summary>
    private readonly IExpressionSubstringDtoConverter _toInterceptItem0;

    private readonly ILogger _logger;

    internal CallLoggerForEditorPropertyFilterExpressionSubstringDtoConverter(
        IExpressionSubstringDtoConverter __value, ILogger logger)
    {
        // Both dependencies are checked before assignment, so a null argument fails at
        // construction rather than on the first logged call.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _toInterceptItem0 = __value;
    }

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        // The logged name is a fixed string and is not read from the wrapped instance's runtime
        // type.
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorPropertyFilterExpressionSubstringDtoConverter.ToDto";
        var __traceArguments = new global::System.Text.StringBuilder();
        // Arguments are rendered by string interpolation, so each uses its ToString; a null
        // context shows as an empty value, giving "context =  ".
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        // Timing starts after the entry log, so writing that log is not counted in the elapsed
        // time.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.ToDto(value, context);
            // Stopped before the result log, so ElapsedMilliseconds covers only the forwarded
            // ToDto call.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // Failures go to Warning with the exception destructured; no elapsed time is logged on
            // this path.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the inner converter's failure as if it were unwrapped.
            throw;
        }
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorPropertyFilterExpressionSubstringDtoConverter.FromDto";
        // Built the same way as in ToDto, but the value line names the DTO type, because FromDto
        // receives the DTO and returns the substring.
        var __traceArguments = new global::System.Text.StringBuilder();
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.FromDto(value, context);
            // The elapsed time excludes both log calls and covers only the inner FromDto.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // Same Warning-then-rethrow path as ToDto, so a conversion failure is recorded once
            // here and still reaches the caller.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public Type ValueType
    {
        get
        {
            var __methodName =
                @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.EditorPropertyFilterExpressionSubstringDtoConverter.get_ValueType";
            var __traceArguments = new global::System.Text.StringBuilder();
            // ValueType takes no arguments, so the empty builder yields an empty Arguments value
            // in the entry log.
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = _toInterceptItem0.ValueType;
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                    __stopwatch.ElapsedMilliseconds);
                // Even a plain property read is timed and logged on each access, so callers that
                // read ValueType often produce one Debug pair per read.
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
