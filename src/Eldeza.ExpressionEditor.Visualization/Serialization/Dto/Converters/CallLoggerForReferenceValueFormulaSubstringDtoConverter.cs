/*
 * Forwards each conversion call to a wrapped expression substring DTO converter while tracing it.
 * ToDto, FromDto and the ValueType getter all follow one pattern: log the call and its arguments
 * at Debug, time the inner call with a Stopwatch, log the result and milliseconds at Debug, or log
 * at Warning and rethrow if the inner call throws. The wrapper keeps no state of its own beyond
 * the inner converter and the logger set by its constructor.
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

// DebuggerStepThrough makes the debugger pass over these forwarding members while stepping.
[DebuggerStepThrough]
[InterceptorProxyClass]
#pragma warning disable CS0108
internal sealed class
    CallLoggerForReferenceValueFormulaSubstringDtoConverter : IExpressionSubstringDtoConverter
#pragma warning restore CS0108
{
    /// <summary>
    /// Wrapped converter that receives every call; nothing it returns or throws is altered here.
    /// </summary>
    private readonly IExpressionSubstringDtoConverter _toInterceptItem0;

    private readonly ILogger _logger;

    internal CallLoggerForReferenceValueFormulaSubstringDtoConverter(
        IExpressionSubstringDtoConverter __value, ILogger logger)
    {
        // Checking both arguments first means a null dependency is caught at construction time.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _toInterceptItem0 = __value;
    }

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        // The traced name is a fixed literal, independent of the inner converter's runtime type.
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.ReferenceValueFormulaSubstringDtoConverter.ToDto";
        var __traceArguments = new global::System.Text.StringBuilder();
        // Values are interpolated, so they appear through ToString; a null context prints as
        // nothing after "context = ".
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        // The Stopwatch starts only after the entry log, keeping that log out of the timing.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.ToDto(value, context);
            // Stopping before the result log means ElapsedMilliseconds reflects only the inner
            // ToDto.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // The Warning entry carries the destructured exception, while elapsed time is logged
            // only on success.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            // Bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        var __methodName =
            @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.ReferenceValueFormulaSubstringDtoConverter.FromDto";
        // Like ToDto, but the first argument line names the DTO type that FromDto takes as input.
        var __traceArguments = new global::System.Text.StringBuilder();
        __traceArguments.Append($@"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value = {value} ");
        __traceArguments.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = _toInterceptItem0.FromDto(value, context);
            // Only the inner FromDto call is measured; the surrounding log calls are excluded.
            __stopwatch.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // A FromDto failure is logged once at Warning here and then rethrown to the caller.
            _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public Type ValueType
    {
        get
        {
            var __methodName =
                @"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.ReferenceValueFormulaSubstringDtoConverter.get_ValueType";
            var __traceArguments = new global::System.Text.StringBuilder();
            // No arguments exist for the getter, so an empty Arguments value is logged.
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __traceArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = _toInterceptItem0.ValueType;
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                    __stopwatch.ElapsedMilliseconds);
                // The inner converter's Type is passed through; each read of ValueType produces
                // its own Debug entries.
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
