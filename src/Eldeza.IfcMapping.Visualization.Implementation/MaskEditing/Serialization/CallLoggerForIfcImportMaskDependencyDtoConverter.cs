/*
 * Wraps an IIfcMaskDependencyDtoConverter and logs every call made through it. Each member follows
 * one pattern. It debug-logs a fixed method name with its argument text and times the inner call
 * with a Stopwatch. It then debug-logs the result and the elapsed milliseconds, and on any
 * exception it logs a warning and rethrows. Arguments and results pass through unchanged, so the
 * wrapper can stand in for the wrapped converter.
 */
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

/// <summary>
/// Обертка для <see cref="Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcImportMaskDependencyDtoConverter"/> записывающая
/// в лог вызовы ее методов.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcImportMaskDependencyDtoConverter : IIfcMaskDependencyDtoConverter
{
	/// <summary>
	/// Обертываемый объект.
	/// </summary>
	private readonly IIfcMaskDependencyDtoConverter __item0;

	/// <summary>
	/// Логгер.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="__value">Обертываемый объект.</param>
	/// <param name="logger">Логгер.</param>
	internal CallLoggerForIfcImportMaskDependencyDtoConverter(IIfcMaskDependencyDtoConverter __value, ILogger logger)
	{
		// Both checks run before any field is set, so a null wrapped object or a null logger fails
		// construction at once.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this.__item0 = __value;
	}

	public IfcMaskDependencyDto ToDto(IfcMaskDependency dependency)
	{
		// The logged name is a fixed string naming the wrapped class's method, so log entries read
		// as if that class were called directly; renaming that method needs this string changed
		// too.
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcImportMaskDependencyDtoConverter.ToDto";
		StringBuilder arguments = new StringBuilder();
		// The argument text comes from the dependency's ToString through interpolation; a null
		// dependency prints as nothing after the equals sign.
		arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependency dependency = {dependency} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// Timing covers only the inner call, and the elapsed time is logged only when that call
		// returns normally.
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			IfcMaskDependencyDto result = __item0.ToDto(dependency);
			coloredStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, coloredStopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			// A failing call logs a warning rather than a debug entry, with the exception passed
			// as its own template value.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			// A bare throw rethrows the same exception with its stack trace, so callers see
			// exactly what the inner converter threw.
			throw;
		}
	}

	public bool Matches(IfcMaskDependencyDto dto, IfcMaskDependency dependency)
	{
		string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcImportMaskDependencyDtoConverter.Matches";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcMaskDependencyDto dto = {dto} ");
		// Arguments are appended in parameter order, each followed by a space.
		arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependency dependency = {dependency} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch coloredStopwatch = Stopwatch.StartNew();
		try
		{
			bool result = __item0.Matches(dto, dependency);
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

	/// <inheritdoc cref="Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IIfcMaskDependencyDtoConverter.DependencyType" />
	public Type DependencyType
	{
		get
		{
			// The get_ prefix names the accessor in the log.
			string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcImportMaskDependencyDtoConverter.get_DependencyType";
			// Getters take no arguments, so the builder stays empty and the call entry ends with
			// empty argument text.
			StringBuilder arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			Stopwatch coloredStopwatch = Stopwatch.StartNew();
			try
			{
				Type result = __item0.DependencyType;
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

	/// <inheritdoc cref="Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IIfcMaskDependencyDtoConverter.DtoType" />
	public Type DtoType
	{
		get
		{
			// Uses the same logging pattern as DependencyType and forwards to the wrapped DtoType.
			string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization.IfcImportMaskDependencyDtoConverter.get_DtoType";
			StringBuilder arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			Stopwatch coloredStopwatch = Stopwatch.StartNew();
			try
			{
				Type result = __item0.DtoType;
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
