/*
 * Logging wrapper that forwards each IIfcMappingPropertyFilterConditionDtoConverter call unchanged
 * to a wrapped instance. Before the call it logs a constant method name and the argument at Debug
 * level, then times the call with a Stopwatch. On return it logs the result and the elapsed
 * milliseconds at Debug. If the wrapped call throws, the exception is logged at Warning and
 * rethrown, so callers see the same outcome as without the wrapper.
 */
#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
/// <summary>
/// Type CallLoggerForIfcMappingPropertyFilterConditionDtoConverter is automatically generated
/// </summary>
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	[global::System.Diagnostics.DebuggerStepThroughAttribute]
	internal sealed class CallLoggerForIfcMappingPropertyFilterConditionDtoConverter : global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingPropertyFilterConditionDtoConverter
	{
		/// <summary>
		/// Creates instance of type <see cref="CallLoggerForIfcMappingPropertyFilterConditionDtoConverter" />
		/// </summary>
		/// <param name="__value">Intercepted instance</param>
		/// <exception cref="global::System.ArgumentNullException">
		/// One of argument are equal to null:
		/// <list type="bullet">
		/// <item>
		/// <description><paramref name="__value"/></description>
		/// </item>
		/// <item>
		/// <description><paramref name="logger"/></description>
		/// </item>
		/// </list>
		/// </exception>
		internal CallLoggerForIfcMappingPropertyFilterConditionDtoConverter(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingPropertyFilterConditionDtoConverter __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// The wrapped converter and the logger must both be non-null; they are stored once and
			// never replaced.
			global::Guard.ThrowIf.Argument.IsNull<global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingPropertyFilterConditionDtoConverter>(__value, nameof(__value));
			global::Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		/// <inheritdoc />
		public global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingPropertyFilterConditionDto ToDto(global::Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition value)
		{
			// Constant name passed as the MethodName property of every log entry for this method.
			const string name = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingPropertyFilterConditionDtoConverter.ToDto";
			var argumentString = new global::System.Text.StringBuilder();
			// The argument is formatted by string interpolation, so its ToString result appears in
			// the log, and a null value formats as an empty string.
			argumentString.Append($@"Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", name, argumentString.ToString());
			// The timing covers only the wrapped call; the logging before it is not included, and
			// the timer stops before the result is logged.
			var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				var result = this.__item0.ToDto(value);
				stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, stopWatch.ElapsedMilliseconds);
				return result;
			}
			catch(global::System.Exception e)
			{
				// The warning entry records no elapsed time, and the bare throw keeps the original
				// stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", name, e);
				throw;
			}
		}
		/// <inheritdoc />
		public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingPropertyFilterConditionDto dto, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true), global::System.Diagnostics.CodeAnalysis.MaybeNullWhenAttribute(false)] out global::Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition value)
		{
			const string name = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingPropertyFilterConditionDtoConverter.TryFromDto";
			var argumentString = new global::System.Text.StringBuilder();
			argumentString.Append($@"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingPropertyFilterConditionDto dto = {dto} ");
			_logger.Debug("{MethodName} is called {Arguments}", name, argumentString.ToString());
			var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
			try{
				// The out value is passed straight through, so it is whatever the wrapped
				// converter assigned, including when the result is false.
				var result = this.__item0.TryFromDto(dto, out value);
				stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, result, stopWatch.ElapsedMilliseconds);
				return result;
			}
			catch(global::System.Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", name, e);
				throw;
			}
		}
		
		/// <summary>
		/// The wrapped converter that receives every forwarded call.
		/// </summary>
		private readonly global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingPropertyFilterConditionDtoConverter __item0;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
	}
}
