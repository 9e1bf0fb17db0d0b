/*
 * Wraps one object that implements three converters (the atomic-inline converter, the non-generic
 * clipboard converter and the generic IndirectFormulaInline converter) and forwards every member
 * to it, logging each call. Each method formats its arguments into one string and logs it at Debug
 * level. It then times the inner call with a Stopwatch and logs the result and the elapsed
 * milliseconds at Debug level. If the inner call throws, the exception is logged at Warning level
 * and rethrown unchanged, and no elapsed time is logged. The wrapper keeps no state besides the
 * three typed references and the logger, so its members may be called in any order.
 */
#pragma warning disable CS0472
#pragma warning disable CS8618
#nullable enable

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;

/// <summary>
/// Extends the function of a registered interface instance by adding call logging.
/// </summary>
[InterceptorProxyClass()]
#pragma warning disable RCS1102, RCS1043, CA1063, S1200
[DebuggerStepThrough]
#pragma warning restore RCS1102, RCS1043, CA1063, S1200
internal sealed class CallLoggerForIndirectFormulaSerializer
    : Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline, Dto.IndirectFormulaInlineDto>, Eldeza.Clipboard.Dto.IClipboardDtoConverter, Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter
{
    /// <summary>
    /// The wrapped instance seen as the atomic-inline converter; it serves ToAtomicInlineDto and
    /// TryFromAtomicInlineDto.
    /// </summary>
    private readonly Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter __item0;

    /// <summary>
    /// The wrapped instance seen as the non-generic clipboard converter; it serves the object-typed
    /// ToDto and TryFromDto as well as ValueType and DtoType.
    /// </summary>
    private readonly Eldeza.Clipboard.Dto.IClipboardDtoConverter __item1;

    /// <summary>
    /// The wrapped instance seen as the typed converter between IndirectFormulaInline and
    /// IndirectFormulaInlineDto; it serves the strongly typed ToDto and TryFromDto overloads.
    /// </summary>
    private readonly Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline, Dto.IndirectFormulaInlineDto> __item2;

    /// <summary>
    /// Receives the call, return and failure entries for every forwarded member.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Takes the target as object so that one instance can be cast to all three interfaces; both
    /// arguments go through the null guard before any field is assigned.
    /// </summary>
    internal CallLoggerForIndirectFormulaSerializer(object __value, ILogger logger)
    {
        __value.ThrowIfArgumentIsNull(nameof(__value));
        logger.ThrowIfArgumentIsNull(nameof(logger));

        _logger = logger;
        // Each cast throws InvalidCastException if the target lacks that interface, so the object
        // passed in must implement all three or construction fails.
        __item0 = (Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter)__value;
        __item1 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
        __item2 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline, Dto.IndirectFormulaInlineDto>)__value;
    }

    public Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto ToAtomicInlineDto(Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value, Eldeza.Clipboard.ISerializationContext context)
    {
        // The logged name refers to IndirectFormulaSerializer rather than this wrapper, so log
        // entries point at the wrapped serializer.
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.ToAtomicInlineDto";

        // Arguments become text through interpolation, which calls ToString on each one; a null
        // argument adds no text after its equals sign.
        var sb = new StringBuilder();
        sb.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value = {value} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        // Timing starts after the call entry is written, so formatting and logging the arguments
        // are not counted in the elapsed time.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.ToAtomicInlineDto(value, context);
            stopwatch.Stop();
            // Only reached on success; the stopwatch is stopped first, so the logged milliseconds
            // cover the inner call alone.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure the stopwatch is left running and no elapsed time is written.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see exactly what the wrapped converter threw.
            throw;
        }
    }

    /// <summary>
    /// The out value comes straight from the wrapped converter and, as MaybeNullWhen(false) states,
    /// may be null when false is returned.
    /// </summary>
    public bool TryFromAtomicInlineDto(Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.TryFromAtomicInlineDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto = {dto} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.TryFromAtomicInlineDto(dto, context, out value);
            stopwatch.Stop();
            // Only the boolean outcome is logged, not the AtomicInline produced through the out
            // parameter.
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
    /// Object-typed entry point that delegates to the non-generic interface of the same target.
    /// </summary>
    public Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(object value, Eldeza.Clipboard.ISerializationContext context)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.ToDto";

        var sb = new StringBuilder();
        sb.Append($"object value = {value} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item1.ToDto(value, context);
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
    /// The log shows only success or failure; the converted object reaches the caller through the
    /// out parameter alone.
    /// </summary>
    public bool TryFromDto(Eldeza.Clipboard.Dto.CustomClipboardDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out object value)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.TryFromDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item1.TryFromDto(dto, context, out value);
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
    /// Strongly typed overload for IndirectFormulaInline. It logs the same method name as the
    /// object-typed ToDto, so the two overloads differ in the log only by their argument text.
    /// </summary>
    public Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaInlineDto ToDto(Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline value, Eldeza.Clipboard.ISerializationContext context)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.ToDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline value = {value} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item2.ToDto(value, context);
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
    /// Typed counterpart of the object-based TryFromDto, logged under the same method name; only
    /// the boolean is logged, not the returned IndirectFormulaInline.
    /// </summary>
    public bool TryFromDto(Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaInlineDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaInline value)
    {
        const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.TryFromDto";

        var sb = new StringBuilder();
        sb.Append($"Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto.IndirectFormulaInlineDto dto = {dto} ");
        sb.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item2.TryFromDto(dto, context, out value);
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
    /// Property getters are logged like methods, under a name with the get_ prefix. Nothing is
    /// appended to the builder, so the call entry carries no argument text.
    /// </summary>
    public System.Type ValueType
    {
        get
        {
            const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.get_ValueType";

            var sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Read through the non-generic interface view of the target.
                var result = __item1.ValueType;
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

    /// <summary>
    /// Logged in the same way as ValueType and read through the same non-generic view.
    /// </summary>
    public System.Type DtoType
    {
        get
        {
            const string MethodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.IndirectFormulaSerializer.get_DtoType";

            var sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = __item1.DtoType;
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
