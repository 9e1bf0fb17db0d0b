/*
 * Wraps a clipboard DTO converter for instance filter tree items, adding Debug and Warning log
 * entries around each member without changing what the wrapped converter returns or throws. The
 * constructor casts one object to both the non-generic and the generic converter interface and
 * keeps both references. The object-typed members and the ValueType and DtoType properties forward
 * through the non-generic reference, and the typed overloads forward through the generic one. Each
 * member logs its name and formatted arguments, times only the inner call, and logs the result
 * with the elapsed milliseconds. An exception from the inner call is logged as a Warning and
 * rethrown.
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
/// Because this class implements both converter interfaces, callers need not know they hold a
/// wrapper. DebuggerStepThrough lets the debugger pass over these forwarding bodies.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInstanceFilterTreeItemDtoConverter :
  IClipboardDtoConverter<InstanceFilterTreeItem, InstanceFilterTreeItemDto>,
  IClipboardDtoConverter
{
  /// <summary>
  /// This reference serves ToDto(object), TryFromDto with an object out value, and both Type
  /// properties.
  /// </summary>
  private readonly IClipboardDtoConverter __item0;
  /// <summary>
  /// This is the same object seen through the typed interface for InstanceFilterTreeItem and
  /// InstanceFilterTreeItemDto.
  /// </summary>
  private readonly IClipboardDtoConverter<InstanceFilterTreeItem, InstanceFilterTreeItemDto> __item1;
  private readonly ILogger _logger;

  /// <summary>
  /// __value must implement both converter interfaces, and logger must be non-null; both rules are
  /// enforced before any field holding the converter is assigned.
  /// </summary>
  internal CallLoggerForInstanceFilterTreeItemDtoConverter(object __value, ILogger logger)
  {
    // An explicit cast of null succeeds silently, so these checks are what turn a null argument
    // into an immediate argument error.
    ThrowIf.Argument.IsNull(__value, nameof (__value));
    ThrowIf.Argument.IsNull(logger, nameof (logger));
    this._logger = logger;
    // A cast that fails throws InvalidCastException at construction time, so no half-working proxy
    // can exist.
    this.__item0 = (IClipboardDtoConverter) __value;
    this.__item1 = (IClipboardDtoConverter<InstanceFilterTreeItem, InstanceFilterTreeItemDto>) __value;
  }

  public CustomClipboardDto ToDto(object value, ISerializationContext context)
  {
    // This name identifies the wrapped InstanceFilterTreeItemDtoConverter rather than this proxy.
    // The typed ToDto overload logs the identical name.
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    // Each pair ends with a space, and a null argument formats as empty. For example, value X with
    // a null context logs "object value = X Eldeza.Clipboard.ISerializationContext? context =  ".
    __stringBuilder.Append($"object value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    // Timing begins only after the argument text has been built and the first Debug entry has been
    // written.
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      CustomClipboardDto dto = this.__item0.ToDto(value, context);
      __stopwatch.Stop();
      // The elapsed time is truncated to whole milliseconds, so fast conversions commonly log 0.
      this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) __methodName, (object) dto, (object) __stopwatch.ElapsedMilliseconds);
      return dto;
    }
    catch (Exception ex)
    {
      this._logger.Warning("{MethodName} throws {@Exception}", (object) __methodName, (object) ex);
      // Rethrowing with a bare throw leaves the exception and its stack trace untouched for the
      // caller.
      throw;
    }
  }

  public bool TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out object value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // The inner converter sets the out value itself. The proxy logs only the returned bool, so a
      // successful conversion's object never appears in the log.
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

  public InstanceFilterTreeItemDto ToDto(InstanceFilterTreeItem value, ISerializationContext context)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.ToDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.InstanceFilterTreeItem value = {((object) value)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // The typed call goes straight to the generic reference and does not route through
      // ToDto(object).
      InstanceFilterTreeItemDto dto = this.__item1.ToDto(value, context);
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

  public bool TryFromDto(InstanceFilterTreeItemDto dto, ISerializationContext context, [MaybeNullWhen(false)] out InstanceFilterTreeItem value)
  {
    const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.TryFromDto";
    var __stringBuilder = new StringBuilder();
    __stringBuilder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.InstanceFilterTreeItemDto dto = {((object) dto)} ");
    __stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {((object) context)} ");
    this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
    var __stopwatch = Stopwatch.StartNew();
    try
    {
      // The InstanceFilterTreeItem produced on success is handed back through the out parameter
      // without being logged; only true or false appears in the return entry.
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
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.get_ValueType";
      var __stringBuilder = new StringBuilder();
      // With no arguments to format, the string builder stays empty and the logged Arguments value
      // is "".
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // The proxy reports the inner converter's value type rather than its own.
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
      const string __methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters.InstanceFilterTreeItemDtoConverter.get_DtoType";
      var __stringBuilder = new StringBuilder();
      this._logger.Debug("{MethodName} is called {Arguments}", (object) __methodName, (object) __stringBuilder.ToString());
      var __stopwatch = Stopwatch.StartNew();
      try
      {
        // Each read of DtoType writes two Debug entries, so frequent reads add log volume even
        // though the value comes straight from the inner converter.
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
