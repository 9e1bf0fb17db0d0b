/*
 * Adds call logging around an existing clipboard DTO converter for property filter tree items. One
 * object passed to the constructor is cast to both the non-generic and the generic converter
 * interface, and both views refer to that same instance. Every member follows one sequence: format
 * its arguments, log the call at Debug level, time the delegated call with a stopwatch, and log
 * the result with the elapsed milliseconds. An exception from the wrapped converter is logged at
 * Warning level and rethrown as is, so callers observe the same results and failures as with the
 * bare converter.
 */
using System;
using System.Diagnostics;
using Prisarix.Common.Logging;
using System.Text;
using System.Text.Json.Serialization;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters
{
    /// <summary>
    /// With the step-through attribute the debugger does not stop inside these members; stepping
    /// into a call continues into the wrapped converter.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForIfcMappingProfilePropertyFilterTreeItemDtoConverter : global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto>
    {
        /// <summary>
        /// Non-generic view of the wrapped converter; serves the object-typed ToDto and TryFromDto
        /// overloads and both type getters.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter __item0;
        /// <summary>
        /// Generic view of the very reference held in __item0; used only by the typed ToDto and
        /// TryFromDto overloads.
        /// </summary>
        private readonly global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto> __item1;
        /// <summary>
        /// Target of every Debug and Warning entry written by this wrapper; set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Taking the converter as object lets a single instance be cast to both interfaces once,
        /// here, rather than on each call.
        /// </summary>
        internal CallLoggerForIfcMappingProfilePropertyFilterTreeItemDtoConverter(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The guard checks both arguments before any assignment, so a null is reported by
            // parameter name instead of failing inside a later logging call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            // Explicit casts: an object lacking either interface makes construction throw an
            // InvalidCastException, so a built wrapper has both views available.
            this.__item0 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
            this.__item1 = (global::Eldeza.Clipboard.Dto.IClipboardDtoConverter<global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem, global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto>)__value;
        }

        /// <summary>
        /// Object-typed overload of the non-generic interface; delegates to __item0 and returns its
        /// DTO unchanged.
        /// </summary>
        public global::Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(object value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            // The logged name belongs to the wrapped converter's method, not to this wrapper, so
            // entries read as calls on the real converter.
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            // Each argument is turned into text by ToString during interpolation; a null
            // contributes nothing after the equals sign, leaving "object value =  " in the log.
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // Started only after the Debug entry, so the logging cost is excluded from the
            // measured time.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.ToDto(value, context);
                stopwatch.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so 0.4 ms logs as 0 and 7.9
                // ms logs as 7.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                // No elapsed time is logged on this path and the stopwatch is left running; the
                // exception uses an @-prefixed placeholder, unlike the other values.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw keeps the original exception and stack trace, so the wrapper
                // records the failure without changing it.
                throw;
            }
        }
    
        /// <summary>
        /// The out parameter is handed directly to the wrapped converter, so its assignment reaches
        /// the caller untouched.
        /// </summary>
        public bool TryFromDto(global::Eldeza.Clipboard.Dto.CustomClipboardDto dto, global::Eldeza.Clipboard.ISerializationContext context, out object? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
            stringBuilder.Append($"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Only the bool result is logged; the converted value itself never appears in the
                // log.
                var returnValue = __item0.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                // A false result counts as a normal return and is logged at Debug; the Warning
                // path is reached only by a thrown exception.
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
        /// Typed overload; sent through __item1 so it reaches the wrapped object's generic ToDto
        /// instead of its object-typed one.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto ToDto(global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem value, global::Eldeza.Clipboard.ISerializationContext context)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.ToDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem value = {value} ");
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
        /// Mirrors the object-typed TryFromDto, but goes through __item1 and yields a typed out
        /// value.
        /// </summary>
        public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto dto, global::Eldeza.Clipboard.ISerializationContext context, out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem? value)
        {
            string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.TryFromDto";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto dto = {dto} ");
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
        /// Reading this property is logged and timed like a method call, giving two Debug entries
        /// per access.
        /// </summary>
        public Type ValueType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.get_ValueType";
                var stringBuilder = new StringBuilder();
                // With no parameters the builder is left empty, so the Arguments placeholder
                // receives an empty string.
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Taken from __item0; because both fields hold one object, the type reported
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
        /// Same pattern as ValueType, reading DtoType from __item0 and logging it together with its
        /// elapsed time.
        /// </summary>
        public Type DtoType
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfilePropertyFilterTreeItemDtoConverter.get_DtoType";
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
