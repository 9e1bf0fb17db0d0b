/*
 * Wraps one converter object and forwards every clipboard and atomic-inline conversion call to it.
 * It writes a debug entry before each call, and another with the result and elapsed time after it.
 * The constructor casts the same object to three converter interfaces and keeps one reference per
 * interface; each member calls through the matching reference and returns its result unchanged.
 * Any exception from the forwarded call is logged as a warning and rethrown, so callers get the
 * same results and failures as from the wrapped converter. The log entries use method-name strings
 * that name PropertyFilterConditionInlineSerializer, not this class.
 */
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Interceptors;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.ExpressionEditor.Visualization.Serialization;

/// <summary>
/// DebuggerStepThrough makes the debugger step over the code of these forwarding members instead of
/// stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForPropertyFilterConditionInlineSerializer
    : IClipboardDtoConverter<PropertyFilterConditionInline, Dto.PropertyFilterConditionInlineDto>,
        IClipboardDtoConverter,
        IAtomicInlineDtoConverter
{
    /// <summary>
    /// All three references point at the same object passed to the constructor, and each interface
    /// member forwards through the reference of its own interface.
    /// </summary>
    private readonly IAtomicInlineDtoConverter __item0;
    private readonly IClipboardDtoConverter __item1;
    private readonly IClipboardDtoConverter<PropertyFilterConditionInline, Dto.PropertyFilterConditionInlineDto> __item2;
    /// <summary>
    /// Receives the call, result and warning entries for every forwarded member.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are null-checked before anything is stored.
    /// </summary>
    internal CallLoggerForPropertyFilterConditionInlineSerializer(
        object __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        // Each cast throws InvalidCastException if the object lacks that interface, so an object
        // that does not implement all three fails here rather than on its first forwarded call.
        __item0 = (IAtomicInlineDtoConverter)__value;
        __item1 = (IClipboardDtoConverter)__value;
        __item2 = (IClipboardDtoConverter<PropertyFilterConditionInline, Dto.PropertyFilterConditionInlineDto>)__value;
    }

    /// <summary>
    /// Reads the value type through the non-generic converter reference, because the getter belongs
    /// to that interface.
    /// </summary>
    public Type ValueType
    {
        get
        {
            const string methodName =
                "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.get_ValueType";

            // A getter takes no parameters, so the argument text in the call entry is the empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

            // Only the forwarded call runs between start and stop, so the logged time excludes
            // building and writing the log entries.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = __item1.ValueType;
                stopwatch.Stop();
                // ElapsedMilliseconds counts whole milliseconds and truncates, so a call taking
                // 2.7 ms is logged as 2 and anything under one millisecond as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // No elapsed time is written on this path; the stopwatch is left running and
                // discarded.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see exactly what the wrapped converter threw.
                throw;
            }
        }
    }

    /// <summary>
    /// Like ValueType, this is read through the non-generic converter reference.
    /// </summary>
    public Type DtoType
    {
        get
        {
            const string methodName =
                "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.get_DtoType";

            _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = __item1.DtoType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }

    /// <summary>
    /// Forwards through the atomic-inline converter reference; both parameters are written into the
    /// call entry through their ToString.
    /// </summary>
    public AtomicInlineDto ToAtomicInlineDto(AtomicInline value, ISerializationContext context)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.ToAtomicInlineDto";

        // The argument text is built before the try block, so an exception raised while formatting
        // value or context escapes without a warning entry. A null argument renders as nothing
        // after its equals sign.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value = {value} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.ToAtomicInlineDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// The out value comes straight from the wrapped call; the result entry records only the bool
    /// that was returned, not the value produced.
    /// </summary>
    public bool TryFromAtomicInlineDto(AtomicInlineDto dto,
        ISerializationContext context,
        [MaybeNullWhen(false)] out AtomicInline value)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.TryFromAtomicInlineDto";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto = {dto} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.TryFromAtomicInlineDto(dto, context, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Untyped overload: it forwards through the non-generic converter reference, which accepts any
    /// object, and returns its CustomClipboardDto.
    /// </summary>
    public CustomClipboardDto ToDto(object value, ISerializationContext context)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.ToDto";

        var arguments = new StringBuilder();
        arguments.Append($"object value = {value} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item1.ToDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Untyped counterpart of the typed TryFromDto further down; when it returns false the out
    /// value may be null, as MaybeNullWhen declares.
    /// </summary>
    public bool TryFromDto(CustomClipboardDto dto,
        ISerializationContext context,
        [MaybeNullWhen(false)] out object value)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.TryFromDto";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item1.TryFromDto(dto, context, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// This overload shares its method-name string with the untyped ToDto above. In the log, the
    /// two are told apart only by the type names written into the argument text.
    /// </summary>
    public Dto.PropertyFilterConditionInlineDto ToDto(PropertyFilterConditionInline value, ISerializationContext context)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.ToDto";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ExpressionEditor.Visualization.PropertyFilterConditionInline value = {value} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item2.ToDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }

    /// <summary>
    /// Typed TryFromDto through the generic converter reference; its argument text begins with the
    /// full name of the typed DTO, which marks this overload in the log.
    /// </summary>
    public bool TryFromDto(Dto.PropertyFilterConditionInlineDto dto,
        ISerializationContext context,
        [MaybeNullWhen(false)] out PropertyFilterConditionInline value)
    {
        const string methodName =
            "Eldeza.ExpressionEditor.Visualization.Serialization.PropertyFilterConditionInlineSerializer.TryFromDto";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ExpressionEditor.Visualization.Serialization.Dto.PropertyFilterConditionInlineDto dto = {dto} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item2.TryFromDto(dto, context, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

            throw;
        }
    }
}
