/*
 * Adds call logging around an existing clipboard DTO converter for property translation rule tree
 * items. The constructor casts the one object it receives to both the non-generic and the generic
 * converter interface and keeps both views of that instance. Every member writes a Debug entry
 * with its arguments, times the delegated call with a stopwatch, and writes a second Debug entry
 * with the result and elapsed milliseconds. When the wrapped converter throws, the exception is
 * logged at Warning level and rethrown unchanged, so the wrapper adds log output without changing
 * results or failures.
 */
using System;
using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;
using System.Text.Json.Serialization;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
    /// <summary>
    /// The step-through attribute keeps the debugger from stopping in these members, so stepping
    /// into a call goes on into the wrapped converter.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForIfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter : global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto>
    {
        /// <summary>
        /// Non-generic view of the wrapped converter, serving the object-typed ToDto and TryFromDto
        /// overloads and the ValueType and DtoType getters.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter __item0;
        /// <summary>
        /// Generic view of the same reference as __item0; only the typed ToDto and TryFromDto
        /// overloads go through it.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto> __item1;
        /// <summary>
        /// Collects the Debug entries around each call and the Warning entry for any exception;
        /// assigned once in the constructor.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Accepting the converter as object allows one instance to be cast to both interfaces a
        /// single time, here, instead of at every call.
        /// </summary>
        internal CallLoggerForIfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before any field is set, so a null is reported with its
            // parameter name rather than failing inside a later logging call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            // Both casts are explicit; if the object lacks either interface the constructor throws
            // an InvalidCastException, so a constructed wrapper has both views.
            this.__item0 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
            this.__item1 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto>)__value;
        }

        /// <summary>
        /// Object-typed overload from the non-generic interface; passes through to __item0 and
        /// returns its DTO as received.
        /// </summary>
        public global::Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(object value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            // The logged name is the wrapped converter's method, not this wrapper's, so entries
            // look like calls on the real converter.
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            // ToString is applied to each argument by interpolation; a null adds nothing after the
            // equals sign, so a null value logs as "object value =  ".
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            // The stopwatch starts after this entry, so writing the call log is not included in
            // the elapsed time.
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.ToDto(value, context);
                stopwatch.Stop();
                // Elapsed time is whole milliseconds, rounded down: a 0.9 ms call logs 0, a 15.2
                // ms call logs 15.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                // No elapsed time is written on this path and the stopwatch keeps running; the
                // exception is passed to an @-prefixed placeholder, unlike the other values.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception with its original stack trace, so the
                // failure reaches the caller exactly as the wrapped converter raised it.
                throw;
            }
        }
    
        /// <summary>
        /// The out value is passed straight through, so whatever the wrapped converter assigns is
        /// what the caller gets.
        /// </summary>
        public bool TryFromDto(global::Eldeza.Clipboard.Dto.CustomClipboardDto dto, global::Eldeza.Clipboard.ISerializationContext context, out object? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The converted value is never logged; only the bool result appears in the log.
                var returnValue = __item0.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                // A false result is treated as a normal return and logged at Debug; only an
                // exception takes the Warning path.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    
        /// <summary>
        /// Typed overload; goes through __item1 so the wrapped object's generic ToDto is called
        /// rather than its object-typed one.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto ToDto(global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem value = {value} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.ToDto(value, context);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    
        /// <summary>
        /// Same steps as the object-typed TryFromDto, but routed through __item1 with a typed out
        /// value.
        /// </summary>
        public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, global::Eldeza.Clipboard.ISerializationContext context, out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto dto = {dto} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    
        /// <summary>
        /// Each read of this property is logged and timed like a method call, producing two Debug
        /// entries.
        /// </summary>
        public Type ValueType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.get_ValueType";
                var stringBuilder = new StringBuilder();
                // There are no parameters, so the builder stays empty and the Arguments
                // placeholder is logged as an empty string.
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read from __item0; since both fields refer to one object, the type reported
                    // is the one that instance declares.
                    var returnValue = __item0.ValueType;
                    stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception __ex)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                    throw;
                }
            }
        }
    
        /// <summary>
        /// Same pattern as ValueType: reads DtoType from __item0 and logs it with its elapsed time,
        /// or logs and rethrows on failure.
        /// </summary>
        public Type DtoType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter.get_DtoType";
                var stringBuilder = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var returnValue = __item0.DtoType;
                    stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception __ex)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                    throw;
                }
            }
        }
    }
}
