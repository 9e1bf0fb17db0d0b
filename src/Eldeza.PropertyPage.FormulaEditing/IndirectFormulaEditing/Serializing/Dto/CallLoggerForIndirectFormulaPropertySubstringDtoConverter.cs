/*
 * Decorates an expression-substring DTO converter with call logging and forwards ToDto, FromDto
 * and ValueType to the wrapped converter unchanged. Each member logs its formatted arguments at
 * Debug level and times the inner call with a Stopwatch. On success it logs the result together
 * with the elapsed milliseconds. An exception from the inner converter is logged at Warning level
 * and rethrown as is, without an elapsed time. The logged method names refer to
 * IndirectFormulaPropertySubstringDtoConverter.
 */
#pragma warning disable CS0472
#pragma warning disable CS8618
#nullable enable

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.Clipboard;
using Eldeza.ExpressionEditor.Visualization.Substring;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

/// <summary>
/// Extends the function of a registered interface instance by adding call logging.
/// </summary>
[InterceptorProxyClass()]
#pragma warning disable RCS1102, RCS1043, CA1063, S1200
[DebuggerStepThrough]
#pragma warning restore RCS1102, RCS1043, CA1063, S1200
internal sealed class CallLoggerForIndirectFormulaPropertySubstringDtoConverter
    : Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.IExpressionSubstringDtoConverter
{
    /// <summary>
    /// The decorated converter; every member passes straight through to it.
    /// </summary>
    private readonly Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.IExpressionSubstringDtoConverter __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments go through the null guard before any field is assigned.
    /// </summary>
    internal CallLoggerForIndirectFormulaPropertySubstringDtoConverter(Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.IExpressionSubstringDtoConverter __value, ILogger logger)
    {
        __value.ThrowIfArgumentIsNull(nameof(__value));
        logger.ThrowIfArgumentIsNull(nameof(logger));

        _logger = logger;
        // The cast is to the parameter's own declared type, so it cannot fail.
        __item0 = (Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters.IExpressionSubstringDtoConverter)__value;
    }

    /// <summary>
    /// The context is nullable here and is logged as written, so a null context shows no text after
    /// its equals sign. Whatever the inner converter does with a null context is passed through to
    /// the caller.
    /// </summary>
    public Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto ToDto(Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value, Eldeza.Clipboard.ISerializationContext? context)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaPropertySubstringDtoConverter.ToDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring value = {value} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        // The entry is written before the inner call, so a call that throws still leaves a record
        // of its arguments.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.ToDto(value, context);
            stopwatch.Stop();
            // Written only after a normal return, with the stopwatch already stopped, so the time
            // covers the inner ToDto alone.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The failure is logged and then rethrown with a bare throw, which keeps the original
            // stack trace; no elapsed time is written.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Logged the same way as ToDto; the rebuilt substring is passed to the logger as the return
    /// value.
    /// </summary>
    public Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring FromDto(Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value, Eldeza.Clipboard.ISerializationContext? context)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaPropertySubstringDtoConverter.FromDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.ExpressionSubstringDto value = {value} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.FromDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

    /// <summary>
    /// ValueType has no arguments, so its call entry carries no argument text.
    /// </summary>
    public System.Type ValueType
    {
        get
        {
            const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaPropertySubstringDtoConverter.get_ValueType";

            var sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Read directly from the decorated converter on every access; nothing is cached
                // here.
                var result = __item0.ValueType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }
    }
}
#pragma warning restore S1210
