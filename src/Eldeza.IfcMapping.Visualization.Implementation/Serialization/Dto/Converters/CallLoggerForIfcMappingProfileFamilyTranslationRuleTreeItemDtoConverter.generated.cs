/*
 * Puts a logging proxy around a converter between IfcMappingProfileFamilyTranslationRuleTreeItem
 * and its DTO type, delegating each interface member to that converter without altering arguments
 * or results. One object given to the constructor is stored under two interface types. Calls
 * taking or returning object, plus ValueType and DtoType, use the non-generic reference, and the
 * typed overloads use the generic one. Around each delegated call it writes a Debug entry with the
 * arguments, then a Debug entry with the result and elapsed milliseconds. If the call throws, it
 * writes a Warning carrying the exception and rethrows it.
 */
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
	/// <summary>
	/// With this attribute the debugger steps over the proxy's members instead of stopping inside
	/// the logging wrapper.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	[Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForIfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter
		: Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem, IfcMappingProfileFamilyTranslationRuleTreeItemDto>
	{
		/// <summary>
		/// This is the non-generic view of the wrapped object. Every member here without a typed
		/// signature, including both Type getters, delegates through it.
		/// </summary>
		private readonly	Eldeza.Clipboard.Dto.IClipboardDtoConverter _item0;
		/// <summary>
		/// This is the generic view of the same object as _item0. It is used only by the strongly
		/// typed ToDto and TryFromDto.
		/// </summary>
		private readonly	Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem, IfcMappingProfileFamilyTranslationRuleTreeItemDto> _item1;
		private readonly	Prisarix.Common.Logging.ILogger _logger;
		
		/// <summary>
		/// The casts require __value to implement both the non-generic and the generic converter
		/// interface. If either is missing, an InvalidCastException is thrown during construction.
		/// </summary>
		internal CallLoggerForIfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			// The null checks come before the casts because a null reference casts to any
			// interface without error and would otherwise surface later as a null field.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			_item0 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
			_item1 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter<Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem, IfcMappingProfileFamilyTranslationRuleTreeItemDto>)__value;
		}
		
		public Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(object value, Eldeza.Clipboard.ISerializationContext context)
		{
			// This string names IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter rather
			// than the proxy class. Both ToDto overloads log the same text, so the argument text
			// is what distinguishes them in the log.
			const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.ToDto";
			var __args = new StringBuilder();
			// A null value or context interpolates as nothing, so the entry reads "value = "
			// followed directly by the space. Non-null arguments appear through their ToString.
			__args.Append($"object value = {value} ");
			__args.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
			_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
			// The stopwatch starts only after the entry has been logged, so formatting cost is
			// excluded from the measured time.
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				var __result = _item0.ToDto(value, context);
				// Stopping happens only after a successful call. An exception skips this line, and
				// its warning carries no timing.
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
				// The exception leaves unchanged, with its original stack trace, after the warning
				// is written.
				throw;
			}
		}
		
		public bool TryFromDto(Eldeza.Clipboard.Dto.CustomClipboardDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out object value)
		{
			const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.TryFromDto";
			var __args = new StringBuilder();
			__args.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
			__args.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
			_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				// The out parameter is filled by the wrapped converter and flows back untouched.
				// If the inner call throws, the method never returns normally, so the caller never
				// sees a value.
				var __result = _item0.TryFromDto(dto, context, out value);
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
				throw;
			}
		}
		
		public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value, Eldeza.Clipboard.ISerializationContext context)
		{
			// The text is identical to the object-typed ToDto above. Only the argument type
			// printed in the log separates the two overloads.
			const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.ToDto";
			var __args = new StringBuilder();
			__args.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value = {value} ");
			__args.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
			_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				// This call goes through the generic reference, so the returned DTO is already
				// typed.
				var __result = _item1.ToDto(value, context);
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
				throw;
			}
		}
		
		public bool TryFromDto(Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value)
		{
			const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.TryFromDto";
			var __args = new StringBuilder();
			__args.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto dto = {dto} ");
			__args.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
			_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
			var __stopWatch = Stopwatch.StartNew();
			try
			{
				// The typed out value is produced by the inner converter, and the boolean it
				// returns is logged and passed back unchanged.
				var __result = _item1.TryFromDto(dto, context, out value);
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
				throw;
			}
		}
		
		public System.Type ValueType
		{
			get
			{
				const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.get_ValueType";
				var __args = new StringBuilder();
				// A getter takes no arguments, so an empty string fills the Arguments slot of the
				// entry.
				_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					var __result = _item0.ValueType;
					__stopWatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception __e)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
					throw;
				}
			}
		}
		
		public System.Type DtoType
		{
			get
			{
				const string __method = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter.get_DtoType";
				var __args = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __method, __args.ToString());
				var __stopWatch = Stopwatch.StartNew();
				try
				{
					// DtoType is taken from the non-generic interface, the same as ValueType.
					var __result = _item0.DtoType;
					__stopWatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception __e)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __method, __e);
					throw;
				}
			}
		}
	}
}
