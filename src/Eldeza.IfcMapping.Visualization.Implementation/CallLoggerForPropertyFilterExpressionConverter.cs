/*
 * Wraps one object that must implement both property filter expression converter interfaces and
 * the WPF value converter interface, and logs each Convert and ConvertBack call it forwards. Each
 * call logs its arguments at debug level, times the inner call with a stopwatch, then logs the
 * result and elapsed milliseconds. A thrown exception is logged as a warning and rethrown
 * unchanged. The logged method names are fixed strings naming PropertyFilterExpressionConverter,
 * not this wrapper.
 */
using System.Diagnostics;
using System.Text;
using Guard;
using Prisarix.Common.Logging;
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.CommonValueObjects.Editors;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForPropertyFilterExpressionConverter : global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.IfcMapping.IfcMappingPropertyFilter>, global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter, global::System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// All three fields refer to the same wrapped object, each typed as one of the interfaces
        /// this class implements; Convert and ConvertBack go through the value converter reference.
        /// </summary>
        private readonly global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter @__item0;
        private readonly global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.IfcMapping.IfcMappingPropertyFilter> @__item1;
        private readonly global::System.Windows.Data.IValueConverter @__item2;
        private readonly global::Prisarix.Common.Logging.ILogger @_logger;
        internal CallLoggerForPropertyFilterExpressionConverter(object @__value, global::Prisarix.Common.Logging.ILogger @logger)
        {
            // Casting null succeeds in C#, so without these guards a null value would be stored
            // silently in all three fields and fail only on first use.
            global::Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            global::Guard.ThrowIf.Argument.IsNull(@logger, nameof(@logger));
            @_logger = @logger;
            // These are direct casts, so an object missing any one of the three interfaces makes
            // construction throw InvalidCastException.
            @__item0 = (global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter)@__value;
            @__item1 = (global::Eldeza.CommonValueObjects.Editors.IPropertyFilterExpressionConverter<global::Eldeza.IfcMapping.IfcMappingPropertyFilter>)@__value;
            @__item2 = (global::System.Windows.Data.IValueConverter)@__value;
        }
        public object Convert(object @value, global::System.Type @targetType, object @parameter, global::System.Globalization.CultureInfo @culture)
        {
            const string @__method_name = "Eldeza.IfcMapping.Visualization.Implementation.PropertyFilterExpressionConverter.Convert";
            var @__method_args = new System.Text.StringBuilder();
            // Each argument is interpolated with its ToString, and null becomes empty text; a call
            // with value 5 and a null parameter logs "object value = 5 … object parameter =  …",
            // with a trailing space after every entry.
            @__method_args.Append("" + $"object value = {@value} ");
            @__method_args.Append("" + $"System.Type targetType = {@targetType} ");
            @__method_args.Append("" + $"object parameter = {@parameter} ");
            @__method_args.Append("" + $"System.Globalization.CultureInfo culture = {@culture} ");
            @_logger.Debug("{MethodName} is called {Arguments}", @__method_name, @__method_args.ToString());
            // The stopwatch starts after the entry log, so the elapsed time covers only the
            // forwarded call.
            var @__stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @__method_result = @__item2.Convert(@value, @targetType, @parameter, @culture);
                @__stopwatch.Stop();
                @_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__method_name, @__method_result, @__stopwatch.ElapsedMilliseconds);
                return @__method_result;
            }
            catch (System.Exception @__method_exception)
            {
                // On failure the stopwatch is never stopped and no elapsed time is logged; the
                // bare throw rethrows the original exception with its stack trace.
                @_logger.Warning("{MethodName} throws {@Exception}", @__method_name, @__method_exception);
                throw;
            }
        }
        /// <summary>
        /// Same pattern as Convert: log the arguments, time the forwarded call, log the result, or
        /// log a warning and rethrow.
        /// </summary>
        public object ConvertBack(object @value, global::System.Type @targetType, object @parameter, global::System.Globalization.CultureInfo @culture)
        {
            const string @__method_name = "Eldeza.IfcMapping.Visualization.Implementation.PropertyFilterExpressionConverter.ConvertBack";
            var @__method_args = new System.Text.StringBuilder();
            @__method_args.Append("" + $"object value = {@value} ");
            @__method_args.Append("" + $"System.Type targetType = {@targetType} ");
            @__method_args.Append("" + $"object parameter = {@parameter} ");
            @__method_args.Append("" + $"System.Globalization.CultureInfo culture = {@culture} ");
            @_logger.Debug("{MethodName} is called {Arguments}", @__method_name, @__method_args.ToString());
            var @__stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @__method_result = @__item2.ConvertBack(@value, @targetType, @parameter, @culture);
                @__stopwatch.Stop();
                @_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__method_name, @__method_result, @__stopwatch.ElapsedMilliseconds);
                return @__method_result;
            }
            catch (System.Exception @__method_exception)
            {
                @_logger.Warning("{MethodName} throws {@Exception}", @__method_name, @__method_exception);
                throw;
            }
        }
    }
}
