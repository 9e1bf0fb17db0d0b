/*
 * Logging wrapper for a converter with three roles: atomic-inline DTO conversion, untyped
 * clipboard conversion, and typed clipboard conversion between IfcMaskInline and IfcMaskInlineDto.
 * The constructor casts one wrapped object to all three interfaces and keeps one field per role.
 * Each member forwards to the field for its own interface. Around every forward it debug-logs the
 * call with its argument text, times the inner call, and debug-logs the result and elapsed
 * milliseconds. On an exception it logs a warning and rethrows. The two ToDto overloads share one
 * logged name, as do the two TryFromDto overloads, so their entries differ only in argument type
 * text.
 */
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;
using Eldeza.Interceptors;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

/// <summary>
/// Обертка для <see cref="Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter"/> записывающая
/// в лог вызовы ее методов.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcMaskInlineDtoConverter : IAtomicInlineDtoConverter, IClipboardDtoConverter, IClipboardDtoConverter<IfcMaskInline, IfcMaskInlineDto>
{
	/// <summary>
	/// Обертываемый объект.
	/// </summary>
	private readonly IAtomicInlineDtoConverter __item0;

	/// <summary>
	/// Обертываемый объект.
	/// </summary>
	private readonly IClipboardDtoConverter __item1;

	/// <summary>
	/// Обертываемый объект.
	/// </summary>
	private readonly IClipboardDtoConverter<IfcMaskInline, IfcMaskInlineDto> __item2;

	/// <summary>
	/// Логгер.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="__value">Обертываемый объект.</param>
	/// <param name="logger">Логгер.</param>
	internal CallLoggerForIfcMaskInlineDtoConverter(object __value, ILogger logger)
	{
		// The wrapped object arrives typed as object, so this check runs before the casts below.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		// The casts are checked here: an object lacking any of the three interfaces throws
		// InvalidCastException during construction, not at the first call. All three fields then
		// refer to the same instance.
		this.__item0 = (IAtomicInlineDtoConverter)__value;
		this.__item1 = (IClipboardDtoConverter)__value;
		this.__item2 = (IClipboardDtoConverter<IfcMaskInline, IfcMaskInlineDto>)__value;
	}

	/// <summary>
	/// Atomic-inline serialization goes through __item0, and a null context is passed on as given.
	/// </summary>
	public AtomicInlineDto ToAtomicInlineDto(AtomicInline value, ISerializationContext? context)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.ToAtomicInlineDto";
		// The argument text is logged before the inner call runs, so failed calls still have their
		// inputs in the log.
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value = {value} ");
		// A null context interpolates to empty text after the equals sign.
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			AtomicInlineDto result = __item0.ToAtomicInlineDto(value, context);
			// The stopwatch stops right after the inner call returns, so the elapsed time excludes
			// the logging that follows.
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			// Warning entries mark failed calls; the exception reaches the logger before the
			// rethrow.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// The out value is set by the inner call and returned as is; only the boolean result is
	/// logged, not the converted inline.
	/// </summary>
	public bool TryFromAtomicInlineDto(AtomicInlineDto dto, ISerializationContext? context, [MaybeNullWhen(false)] out AtomicInline value)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.TryFromAtomicInlineDto";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto = {dto} ");
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			bool result = __item0.TryFromAtomicInlineDto(dto, context, out value);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <inheritdoc cref="Eldeza.Clipboard.Dto.IClipboardDtoConverter.ToDto(object, Eldeza.Clipboard.ISerializationContext?)" />
	public CustomClipboardDto ToDto(object value, ISerializationContext? context)
	{
		// Untyped clipboard serialization goes through __item1; its logged name is the same as the
		// typed overload below.
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.ToDto";
		StringBuilder arguments = new StringBuilder();
		// The label is plain object because this overload accepts any value.
		arguments.Append($"object value = {value} ");
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			CustomClipboardDto result = __item1.ToDto(value, context);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// Untyped read-back goes through __item1, and the out value is whatever the inner converter
	/// produced, typed as object.
	/// </summary>
	public bool TryFromDto(CustomClipboardDto dto, ISerializationContext? context, [MaybeNullWhen(false)] out object value)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.TryFromDto";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			// If the inner call throws, the warning is logged and the out value never reaches the
			// caller.
			bool result = __item1.TryFromDto(dto, context, out value);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <summary>
	/// The typed overload for IfcMaskInline goes through __item2 but logs under the same name as
	/// the untyped ToDto above.
	/// </summary>
	public IfcMaskInlineDto ToDto(IfcMaskInline value, ISerializationContext? context)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.ToDto";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskInline value = {value} ");
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			IfcMaskInlineDto result = __item2.ToDto(value, context);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			// The rethrow works as everywhere else in this wrapper: the caller receives the
			// original exception after the warning entry.
			throw;
		}
	}

	/// <summary>
	/// Typed read-back goes through __item2; like the other Try methods, it logs the boolean result
	/// and passes the out value through unchanged.
	/// </summary>
	public bool TryFromDto(IfcMaskInlineDto dto, ISerializationContext? context, [MaybeNullWhen(false)] out IfcMaskInline value)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.TryFromDto";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDto dto = {dto} ");
		arguments.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			bool result = __item2.TryFromDto(dto, context, out value);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	/// <inheritdoc cref="Eldeza.Clipboard.Dto.IClipboardDtoConverter.ValueType" />
	public Type ValueType
	{
		get
		{
			// ValueType is read from the untyped clipboard interface, __item1.
			string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.get_ValueType";
			StringBuilder arguments = new StringBuilder();
			// No arguments are appended for getters, so the call entry carries empty argument
			// text.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			Stopwatch coloredStopwatch = Stopwatch.StartNew();
			try
			{
				// Each property read is logged and timed like a method call, so every read
				// produces two debug entries.
				Type result = __item1.ValueType;
				coloredStopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
	}

	/// <inheritdoc cref="Eldeza.Clipboard.Dto.IClipboardDtoConverter.DtoType" />
	public Type DtoType
	{
		get
		{
			// DtoType is likewise read through __item1, the untyped interface.
			string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskInlineDtoConverter.get_DtoType";
			StringBuilder arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			Stopwatch coloredStopwatch = Stopwatch.StartNew();
			try
			{
				Type result = __item1.DtoType;
				coloredStopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
	}
}
