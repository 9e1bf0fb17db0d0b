/*
 * Wraps an existing clipboard DTO converter for family filter tree items and logs each call made
 * through it. The constructor receives one object and stores it under both the non-generic and the
 * generic converter interface, so each public member can forward to the matching inner member.
 * Every member follows the same sequence: it formats its arguments into one string, writes a Debug
 * entry, times the inner call with a stopwatch, and writes a second Debug entry with the result
 * and the elapsed milliseconds. It then returns that result unchanged, and if the inner call
 * throws, it writes a Warning entry and rethrows the same exception.
 */
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

#nullable disable
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Implementing both converter interfaces lets this class stand wherever the wrapped converter was
/// expected. DebuggerStepThrough makes the debugger step over these forwarding bodies rather than
/// stop inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFamilyFilterTreeItemDtoConverter :
  IClipboardDtoConverter<FamilyFilterTreeItemBase, FamilyFilterTreeItemDto>,
  IClipboardDtoConverter
{
  /// <summary>
  /// This is the non-generic view of the wrapped converter. The object-typed ToDto and TryFromDto
  /// and both Type properties forward here.
  /// </summary>
  private readonly IClipboardDtoConverter __item0;
  /// <summary>
  /// This is the generic view of the same object. Only the strongly typed ToDto and TryFromDto
  /// overloads forward here.
  /// </summary>
  private readonly IClipboardDtoConverter<FamilyFilterTreeItemBase, FamilyFilterTreeItemDto> __item1;
  /// <summary>
  /// Every entry, Debug or Warning, goes to this logger and nowhere else.
  /// </summary>
  private readonly ILogger _logger;

  /// <summary>
  /// Both fields end up pointing at the one object passed as __value, so the two views can never
  /// refer to different converters.
  /// </summary>
  internal CallLoggerForFamilyFilterTreeItemDtoConverter(object __value, ILogger logger)
  {
    // The null checks run before the casts. Casting null does not throw, so without them a null
    // field would only fail at the first forwarded call.
    ThrowIf.Argument.IsNull(__value, nameof (__value));
    ThrowIf.Argument.IsNull(logger, nameof (logger));
    this._logger = logger;
    // These are explicit reference casts, so an object lacking either interface throws
    // InvalidCastException here. The proxy can therefore only be built around an object that
    // implements both interfaces.
    this.__item0 = (IClipboardDtoConverter) __value;
    this.__item1 = (IClipboardDtoConverter<FamilyFilterTreeItemBase, FamilyFilterTreeItemDto>) __value;
  }

  public CustomClipboardDto ToDto(object value, ISerializationContext context)
  {
    // The logged name is the wrapped converter's type, not this class. Both ToDto overloads log
    // the same text and can be told apart only by their argument lists.
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    // Interpolating null yields an empty string. A call with a null value and a context whose
    // ToString gives C therefore logs "object value =  Eldeza.Clipboard.ISerializationContext?
    // context = C ", with a trailing space after each pair.
    __stringBuilder.Append($"object value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    // The stopwatch starts after the argument text is built and logged, so the elapsed value
    // covers only the inner call.
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      CustomClipboardDto dto = this.__item0.ToDto(value, context);
      __stopwatch.Stop();
      // ElapsedMilliseconds is a whole number, so a call taking 0.4 ms is logged as 0. On the
      // exception path the stopwatch is never read, so failures carry no timing.
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) dto, (object) __stopwatch.ElapsedMilliseconds);
      return dto;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      // A bare throw keeps the original stack trace, so callers see the inner converter's failure
      // as if no wrapper were present.
      throw;
    }
  }

  public bool TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out object value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // The inner converter writes the out value directly, so whatever it assigns on false reaches
      // the caller unchanged. Only the bool is logged, not the value produced.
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

  public FamilyFilterTreeItemDto ToDto(FamilyFilterTreeItemBase value, ISerializationContext context)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.FamilyFilterTreeItemBase value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // This goes through the generic field. A typed call here never passes through the object
      // overload above, and each overload writes its own pair of entries.
      FamilyFilterTreeItemDto dto = this.__item1.ToDto(value, context);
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

  public bool TryFromDto(FamilyFilterTreeItemDto dto, ISerializationContext context, [MaybeNullWhen(false)] out FamilyFilterTreeItemBase value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.FamilyFilterTreeItemDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // Only the returned bool appears in the log; the FamilyFilterTreeItemBase the inner
      // converter produces through the out value is passed straight through and never logged.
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
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.get_ValueType";
      var __stringBuilder = new StringBuilder();
      // Property getters have no arguments, so the Arguments slot in this entry is always an empty
      // string.
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // The value is read through the non-generic field and adds no type of its own, so it
        // reports whatever the inner converter reports.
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
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.FamilyFilterTreeItemDtoConverter.get_DtoType";
      var __stringBuilder = new StringBuilder();
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Like ValueType, every read is logged and timed, so code that reads DtoType repeatedly
        // produces a Debug pair each time.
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
