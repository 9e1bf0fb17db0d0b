/*
 * Wraps one converter object and forwards every member of its three converter interfaces to it,
 * logging each call. Each member builds a text of its arguments, logs it at Debug, times the inner
 * call with a Stopwatch, then logs the result and elapsed milliseconds at Debug before returning
 * the result unchanged. If the inner call throws, the exception is logged at Warning and rethrown,
 * so callers get the wrapped converter's behaviour plus log entries. The logger and the wrapped
 * object are set once in the constructor and only read afterwards.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Eldeza.Clipboard.Dto;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.TableView.Visualization.Serialization
{
    /// <summary>
    /// DebuggerStepThrough keeps the debugger from stopping inside these forwarding bodies while
    /// stepping.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForTableViewMaskInlineSerializer : Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter, Eldeza.Clipboard.Dto.IClipboardDtoConverter, Eldeza.Clipboard.Dto.IClipboardDtoConverter<TableViewMaskInline, global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto>
    {
        /// <summary>
        /// Three views of the same wrapped object, one per implemented interface, so each member
        /// calls the interface it forwards to without casting on every call.
        /// </summary>
        private readonly Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter __item0;
        private readonly Eldeza.Clipboard.Dto.IClipboardDtoConverter __item1;
        private readonly Eldeza.Clipboard.Dto.IClipboardDtoConverter<TableViewMaskInline, global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto> __item2;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// __value must implement all three interfaces: each cast below throws InvalidCastException
        /// for any it lacks, so an object that only partly matches fails here rather than on a
        /// later call.
        /// </summary>
        internal CallLoggerForTableViewMaskInlineSerializer(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are null-checked before anything is stored, because casting a null
            // reference would succeed and leave all three fields null.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            __item0 = (Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter)__value;
            __item1 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter)__value;
            __item2 = (Eldeza.Clipboard.Dto.IClipboardDtoConverter<TableViewMaskInline, global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto>)__value;
        }
        public System.Type ValueType
        {
            get
            {
                // The logged name is a fixed string naming the wrapped serializer's getter, so log
                // entries show that name and not this class.
                System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.get_ValueType";
                // A getter has no arguments, so the builder stays empty and the Arguments
                // placeholder is logged as an empty string.
                StringBuilder parameters = new StringBuilder();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
                // Started after the entry log and stopped before the result log, so the elapsed
                // time covers only the forwarded call.
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // ValueType is read from the IClipboardDtoConverter view; the other two views
                    // are not consulted.
                    global::System.Type __result = __item1.ValueType;
                    stopwatch.Stop();
                    // ElapsedMilliseconds is a whole number, so a call shorter than one
                    // millisecond is logged as 0.
                    Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception ex)
                {
                    // On failure the stopwatch is left running and no elapsed time is logged; only
                    // the method name and the exception are written.
                    Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // the wrapper does not change what callers catch.
                    throw;
                }
            }
        }
        /// <summary>
        /// Same pattern as ValueType, also forwarding to the IClipboardDtoConverter view.
        /// </summary>
        public System.Type DtoType
        {
            get
            {
                System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.get_DtoType";
                StringBuilder parameters = new StringBuilder();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    global::System.Type __result = __item1.DtoType;
                    stopwatch.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception ex)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Forwards to the IAtomicInlineDtoConverter view.
        /// </summary>
        public global::Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto ToAtomicInlineDto(global::Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value, Eldeza.Clipboard.ISerializationContext context)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.ToAtomicInlineDto";
            StringBuilder parameters = new StringBuilder();
            // Interpolation calls ToString on each argument, and a null is written as nothing:
            // with a null context the entry reads "context =  " with only the trailing space after
            // the equals sign, which also separates it from the next entry.
            parameters.Append($@"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value = {value} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                global::Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto __result = __item0.ToAtomicInlineDto(value, context);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Untyped overload, forwarded to the IClipboardDtoConverter view; it logs the same method
        /// name as the typed ToDto below, so only the Arguments text, whose first entry is labelled
        /// object here, tells the two apart.
        /// </summary>
        public Eldeza.Clipboard.Dto.CustomClipboardDto ToDto(System.Object value, Eldeza.Clipboard.ISerializationContext context)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.ToDto";
            StringBuilder parameters = new StringBuilder();
            parameters.Append($@"object value = {value} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza.Clipboard.Dto.CustomClipboardDto __result = __item1.ToDto(value, context);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The out value is assigned by the wrapped call and passed straight through; only the
        /// boolean result is logged, never the produced value.
        /// </summary>
        public System.Boolean TryFromAtomicInlineDto(global::Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out global::Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline value)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.TryFromAtomicInlineDto";
            StringBuilder parameters = new StringBuilder();
            parameters.Append($@"Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInlineDto dto = {dto} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean __result = __item0.TryFromAtomicInlineDto(dto, context, out value);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Untyped TryFromDto, forwarded to the IClipboardDtoConverter view; if the wrapped call
        /// throws, the exception propagates and the caller never reads value.
        /// </summary>
        public System.Boolean TryFromDto(Eldeza.Clipboard.Dto.CustomClipboardDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out System.Object value)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.TryFromDto";
            StringBuilder parameters = new StringBuilder();
            parameters.Append($@"Eldeza.Clipboard.Dto.CustomClipboardDto dto = {dto} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean __result = __item1.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Typed overload for TableViewMaskInline, forwarded to the generic IClipboardDtoConverter
        /// view; overload resolution picks it over the object version when the argument's static
        /// type is TableViewMaskInline.
        /// </summary>
        public global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto ToDto(global::Eldeza.TableView.Visualization.TableViewMaskInline value, Eldeza.Clipboard.ISerializationContext context)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.ToDto";
            StringBuilder parameters = new StringBuilder();
            parameters.Append($@"Eldeza.TableView.Visualization.TableViewMaskInline value = {value} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto __result = __item2.ToDto(value, context);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Typed TryFromDto, forwarded to the generic view; as in the other Try methods, the result
        /// is logged but the out value is not.
        /// </summary>
        public System.Boolean TryFromDto(global::Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto dto, Eldeza.Clipboard.ISerializationContext context, [MaybeNullWhen(false)] out global::Eldeza.TableView.Visualization.TableViewMaskInline value)
        {
            System.String __methodName = "Eldeza.TableView.Visualization.Serialization.TableViewMaskInlineSerializer.TryFromDto";
            StringBuilder parameters = new StringBuilder();
            parameters.Append($@"Eldeza.TableView.Visualization.Serialization.Dto.TableViewMaskInlineDto dto = {dto} ");
            parameters.Append($@"Eldeza.Clipboard.ISerializationContext? context = {context} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", __methodName, parameters.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean __result = __item2.TryFromDto(dto, context, out value);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
