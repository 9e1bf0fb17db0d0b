/*
 * Adds logging around a clipboard DTO converter for property filter conditions while leaving its
 * results and exceptions untouched. One object, given to the constructor, is held as both the
 * non-generic and the generic converter. Each member logs a Debug entry with its formatted
 * arguments, then calls the matching inner member under a stopwatch. On success it logs the result
 * and the elapsed milliseconds before returning; on failure it logs a Warning with the exception
 * and rethrows it. The two Type properties and the object-typed members use the non-generic
 * reference, and the typed overloads use the generic one.
 */
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

#nullable disable
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Implements the same pair of interfaces as the wrapped converter, so it can replace that
/// converter wherever either interface is requested.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForPropertyFilterConditionDtoConverter :
  IClipboardDtoConverter<PropertyFilterCondition, PropertyFilterConditionDto>,
  IClipboardDtoConverter
{
  /// <summary>
  /// The non-generic reference used by the object-based conversion methods and the ValueType and
  /// DtoType getters.
  /// </summary>
  private readonly IClipboardDtoConverter __item0;
  /// <summary>
  /// The generic reference used only by the PropertyFilterCondition and PropertyFilterConditionDto
  /// overloads.
  /// </summary>
  private readonly IClipboardDtoConverter<PropertyFilterCondition, PropertyFilterConditionDto> __item1;
  private readonly ILogger _logger;

  /// <summary>
  /// Both references come from the single __value object, so the typed and untyped paths always
  /// reach the same converter.
  /// </summary>
  internal CallLoggerForPropertyFilterConditionDtoConverter(object __value, ILogger logger)
  {
    // Without these checks a null __value would cast to null without error and fail only later, at
    // the first forwarded call.
    ThrowIf.Argument.IsNull(__value, nameof (__value));
    ThrowIf.Argument.IsNull(logger, nameof (logger));
    this._logger = logger;
    // If __value does not implement one of the interfaces, the explicit cast throws
    // InvalidCastException and construction fails.
    this.__item0 = (IClipboardDtoConverter) __value;
    this.__item1 = (IClipboardDtoConverter<PropertyFilterCondition, PropertyFilterConditionDto>) __value;
  }

  public CustomClipboardDto ToDto(object value, ISerializationContext context)
  {
    // The logged method name is that of the wrapped PropertyFilterConditionDtoConverter, and the
    // typed ToDto logs the same string.
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    // A null value formats as an empty string, giving "object value =  " followed by the context
    // pair, each pair ending in a space.
    __stringBuilder.Append($"object value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    // The stopwatch covers only the forwarded call, not the argument formatting or logging above
    // it.
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      CustomClipboardDto dto = this.__item0.ToDto(value, context);
      __stopwatch.Stop();
      // ElapsedMilliseconds drops fractions, so a 0.9 ms conversion is logged as 0.
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) dto, (object) __stopwatch.ElapsedMilliseconds);
      return dto;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      // The bare throw rethrows the original exception with its stack trace intact.
      throw;
    }
  }

  public bool TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out object value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // The proxy logs only the returned bool; the out value is assigned by the inner converter
      // and returned as is, whether the result is true or false.
      bool result = this.__item0.TryFromDto(dto, context, out value);
      __stopwatch.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) result, (object) __stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      throw;
    }
  }

  public PropertyFilterConditionDto ToDto(PropertyFilterCondition value, ISerializationContext context)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // This typed overload calls the generic reference directly and is logged separately from
      // ToDto(object).
      PropertyFilterConditionDto dto = this.__item1.ToDto(value, context);
      __stopwatch.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) dto, (object) __stopwatch.ElapsedMilliseconds);
      return dto;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      throw;
    }
  }

  public bool TryFromDto(PropertyFilterConditionDto dto, ISerializationContext context, [MaybeNullWhen(false)] out PropertyFilterCondition value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.PropertyFilterConditionDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // A false result is logged like any other return value, and the PropertyFilterCondition
      // written through the out value is passed through without being logged.
      bool result = this.__item1.TryFromDto(dto, context, out value);
      __stopwatch.Stop();
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) result, (object) __stopwatch.ElapsedMilliseconds);
      return result;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      throw;
    }
  }

  public Type ValueType
  {
    get
    {
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.get_ValueType";
      var __stringBuilder = new StringBuilder();
      // Getters take no parameters, so this entry always logs an empty Arguments string.
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // The returned Type is the inner converter's answer, unchanged by the proxy.
        Type valueType = this.__item0.ValueType;
        __stopwatch.Stop();
        this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) valueType, (object) __stopwatch.ElapsedMilliseconds);
        return valueType;
      }
      catch (Exception ex)
      {
        this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
        throw;
      }
    }
  }

  public Type DtoType
  {
    get
    {
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.PropertyFilterConditionDtoConverter.get_DtoType";
      var __stringBuilder = new StringBuilder();
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Reading DtoType is logged and timed on every access, just like ValueType above.
        Type dtoType = this.__item0.DtoType;
        __stopwatch.Stop();
        this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) dtoType, (object) __stopwatch.ElapsedMilliseconds);
        return dtoType;
      }
      catch (Exception ex)
      {
        this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
        throw;
      }
    }
  }
}
