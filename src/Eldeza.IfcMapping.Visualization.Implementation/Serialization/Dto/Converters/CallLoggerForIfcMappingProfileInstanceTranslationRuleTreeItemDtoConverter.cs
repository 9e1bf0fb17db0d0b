/*
 * Adds call logging around an existing clipboard DTO converter for instance translation rule tree
 * items. The constructor takes one object and casts it to both the non-generic and the generic
 * converter interface, keeping two views of the same instance. Each member builds a text of its
 * arguments, logs the call at Debug level, starts a stopwatch, delegates to the wrapped converter,
 * and logs the result with the elapsed milliseconds. If the wrapped call throws, the exception is
 * logged at Warning level and rethrown unchanged, so callers see the same outcome as without the
 * wrapper.
 */
using System;
using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;
using System.Text.Json.Serialization;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
    /// <summary>
    /// The step-through attribute tells the debugger not to stop inside these members, so stepping
    /// into a call lands in the wrapped converter rather than in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForIfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter : global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto>
    {
        /// <summary>
        /// Non-generic view of the wrapped converter, used by the object-typed ToDto and TryFromDto
        /// overloads and by the ValueType and DtoType getters.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter __item0;
        /// <summary>
        /// Typed view of the same reference held in __item0, under the generic interface; only the
        /// strongly typed ToDto and TryFromDto overloads use it.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto> __item1;
        /// <summary>
        /// Receives one Debug entry before and one after each successful call, or one Warning entry
        /// when the wrapped call throws; assigned once in the constructor.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The wrapped converter arrives as object so that one instance can be cast to both
        /// interfaces here, once, instead of at every call.
        /// </summary>
        internal CallLoggerForIfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments pass the guard before any field is assigned, so a null is reported
            // with its parameter name instead of surfacing later inside a logging call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            // Both casts are explicit; an object missing either interface makes the constructor
            // throw an InvalidCastException, so a constructed wrapper holds both views.
            this.__item0 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
            this.__item1 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto>)__value;
        }

        /// <summary>
        /// Object-typed overload of the non-generic interface; forwards through __item0 and returns
        /// the wrapped converter's DTO as is.
        /// </summary>
        public global::Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(object value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            // The logged name is that of the wrapped converter's method, not of this class, so log
            // entries read as calls on the real converter.
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            // Interpolation calls ToString on each argument; a null argument adds nothing after
            // the equals sign, so a null value logs as "object value =  " followed by the context
            // text.
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // The stopwatch starts after the Debug entry, so the time spent logging the call is
            // not counted in the elapsed figure.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.ToDto(value, context);
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number rounded down, so a call lasting 0.8 ms is
                // logged as 0 ms and one lasting 12.6 ms as 12 ms.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                // On this path the stopwatch keeps running and no elapsed time is written; the
                // exception goes into an @-prefixed placeholder, unlike the other values.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the wrapper observes the failure without altering it.
                throw;
            }
        }
    
        /// <summary>
        /// The out value is passed straight to the wrapped converter, so whatever that converter
        /// assigns is what the caller receives.
        /// </summary>
        public bool TryFromDto(global::Eldeza.Clipboard.Dto.CustomClipboardDto dto, global::Eldeza.Clipboard.ISerializationContext context, out object? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapper never reads or logs the out value; only the bool result appears in
                // the log.
                var returnValue = __item0.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                // A conversion that reports false is logged here at Debug as a False return; only
                // a thrown exception reaches the Warning path.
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
        /// Typed overload; routed through __item1 so the call reaches the wrapped object's generic
        /// implementation rather than its object-typed ToDto.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto ToDto(global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem value = {value} ");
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
        /// Same pattern as the object-typed TryFromDto, but routed through __item1 with a typed out
        /// value.
        /// </summary>
        public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, global::Eldeza.Clipboard.ISerializationContext context, out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto dto = {dto} ");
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
        /// Even this property read is logged and timed, so each access to ValueType produces a pair
        /// of Debug entries.
        /// </summary>
        public Type ValueType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.get_ValueType";
                var stringBuilder = new StringBuilder();
                // The getter has no parameters, so the builder stays empty and the Arguments
                // placeholder is logged as an empty string.
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read through __item0; since __item1 is the same object, the type reported is
                    // whatever that single instance declares.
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
        /// Same shape as ValueType: reads DtoType from __item0 and logs it with the elapsed time,
        /// or logs and rethrows on failure.
        /// </summary>
        public Type DtoType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter.get_DtoType";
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
