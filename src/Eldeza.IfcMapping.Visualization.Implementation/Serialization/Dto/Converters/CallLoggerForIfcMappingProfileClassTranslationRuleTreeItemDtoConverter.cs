/*
 * Wraps another clipboard DTO converter and forwards every conversion call and both type getters
 * to it, logging around each call. Each member builds an argument string, writes a debug entry on
 * entry, times the wrapped call, and logs the result and elapsed milliseconds at debug level. If
 * the call throws, it logs a warning and rethrows. The constructor casts one wrapped object to
 * both converter interfaces. Non-generic members call through __item0 and generic ones through
 * __item1, and both fields point at that same object.
 */
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters; 

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping in lands
/// in the wrapped converter instead of the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcMappingProfileClassTranslationRuleTreeItemDtoConverter:
    IClipboardDtoConverter<IfcMappingProfileClassTranslationRuleTreeItem, IfcMappingProfileClassTranslationRuleTreeItemDto>,
    IClipboardDtoConverter
{
    /// <summary>
    /// The null checks run before the casts, so a missing argument is caught by the guard rather
    /// than by a cast. If __value lacks either converter interface, its explicit cast throws
    /// InvalidCastException and no proxy is created.
    /// </summary>
    internal CallLoggerForIfcMappingProfileClassTranslationRuleTreeItemDtoConverter(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IClipboardDtoConverter)__value;
        __item1 = (IClipboardDtoConverter<IfcMappingProfileClassTranslationRuleTreeItem, IfcMappingProfileClassTranslationRuleTreeItemDto>)__value;
    }
    
    /// <summary>
    /// Non-generic ToDto goes through __item0. Interpolating value and context calls their
    /// ToString, and a null argument shows as an empty string. The argument string is built on
    /// every call, whatever the log level.
    /// </summary>
    public CustomClipboardDto ToDto(Object value, ISerializationContext context)
    {
        const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.ToDto";
        var arguments = new StringBuilder();
        arguments.Append($"object value = {value} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so the reported milliseconds cover only the
        // wrapped call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ToDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception e)
        {
            // The exception goes to the logger as a structured property. The bare throw then
            // rethrows it with its original stack trace, so callers see the wrapped converter's
            // failure unchanged.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
    }
    
    /// <summary>
    /// The wrapped call assigns the out value directly, so this proxy never touches it. Only the
    /// Boolean result is logged, not the converted value.
    /// </summary>
    public Boolean TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out Object value)
    {
        const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.TryFromDto";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryFromDto(dto, context, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
    }
    
    /// <summary>
    /// This generic overload goes through __item1. Its method name string is the same as the
    /// non-generic ToDto, so log entries cannot tell the two overloads apart.
    /// </summary>
    public IfcMappingProfileClassTranslationRuleTreeItemDto ToDto(IfcMappingProfileClassTranslationRuleTreeItem value, ISerializationContext context)
    {
        const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.ToDto";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem value = {value} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item1.ToDto(value, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
    }
    
    /// <summary>
    /// This call goes through __item1, and like the non-generic TryFromDto it logs only the success
    /// flag. It shares its method name string with that overload.
    /// </summary>
    public Boolean TryFromDto(IfcMappingProfileClassTranslationRuleTreeItemDto dto, ISerializationContext context, [MaybeNullWhen(false)] out IfcMappingProfileClassTranslationRuleTreeItem value)
    {
        const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.TryFromDto";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileClassTranslationRuleTreeItemDto dto = {dto} ");
        arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item1.TryFromDto(dto, context, out value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
        }
    }
    
    /// <summary>
    /// A property getter has no arguments, so the entry log carries an empty argument string. The
    /// name uses the get_ accessor form so the getter shows up like a method in the logs.
    /// </summary>
    public Type ValueType
    {
        get
        {
            const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.get_ValueType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.ValueType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
    
    /// <summary>
    /// Like ValueType, this reads from __item0. The generic interface is never asked for either
    /// type, and both fields refer to one object anyway.
    /// </summary>
    public Type DtoType
    {
        get
        {
            const String methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileClassTranslationRuleTreeItemDtoConverter.get_DtoType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.DtoType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
    
    /// <summary>
    /// This and __item1 are the same wrapped object viewed through two interfaces. They are cached
    /// as typed fields so the casts happen only once, in the constructor.
    /// </summary>
    private readonly IClipboardDtoConverter __item0;
    private readonly IClipboardDtoConverter<IfcMappingProfileClassTranslationRuleTreeItem, IfcMappingProfileClassTranslationRuleTreeItemDto> __item1;
    /// <summary>
    /// This logger receives every entry, result and warning the forwarding members write.
    /// </summary>
    private readonly ILogger _logger;
} // CallLoggerForIfcMappingProfileClassTranslationRuleTreeItemDtoConverter
