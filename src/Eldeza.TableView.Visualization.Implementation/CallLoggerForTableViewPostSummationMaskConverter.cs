/*
 * Logs calls to a WPF value converter. It accepts one object that must implement both the
 * mask-converter interface and IValueConverter. Convert and ConvertBack forward to the
 * IValueConverter view of that object, wrapping each call in Debug logs of arguments, result and
 * elapsed time. Exceptions are logged at Warning level and rethrown.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
    using Eldeza.CommonValueObjects.Editors;
    using Prisarix.Common.Logging;
    using System.Windows.Data;
    
    [global::System.Diagnostics.DebuggerStepThrough, global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewPostSummationMaskConverter : ITableViewPostSummationMaskConverter, IValueConverter
    {
        private readonly ITableViewPostSummationMaskConverter __item0;
        /// <summary>
        /// Same object as the field above, viewed as IValueConverter; both binding directions go
        /// through this field.
        /// </summary>
        private readonly IValueConverter __item1;
        private readonly ILogger _logger;
        /// <summary>
        /// Takes an untyped object so one instance can fill both interface fields.
        /// </summary>
        internal CallLoggerForTableViewPostSummationMaskConverter(object __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Explicit casts throw InvalidCastException if the object lacks either interface,
            // after the null guards and after the logger is stored.
            __item0 = (ITableViewPostSummationMaskConverter) __value;
            __item1 = (IValueConverter) __value;
        }

        /// <summary>
        /// Binding calls this when a source value flows to the target. Value, parameter and result
        /// pass through untouched.
        /// </summary>
        public object Convert(object value, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationMaskConverter.Convert";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"object value = {value} ");
            __argumentsBuilder.Append($"System.Type targetType = {targetType} ");
            __argumentsBuilder.Append($"object parameter = {parameter} ");
            // A CultureInfo formats as its name, for example "en-US". The invariant culture
            // formats as empty text.
            __argumentsBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Timing covers only this call, and ElapsedMilliseconds truncates to whole
                // milliseconds.
                var __result = __item1.Convert(value, targetType, parameter, culture);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public object ConvertBack(object value, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationMaskConverter.ConvertBack";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"object value = {value} ");
            __argumentsBuilder.Append($"System.Type targetType = {targetType} ");
            __argumentsBuilder.Append($"object parameter = {parameter} ");
            __argumentsBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards target-to-source conversion the same way. Whatever the inner converter
                // returns, including a binding sentinel value, is returned unchanged.
                var __result = __item1.ConvertBack(value, targetType, parameter, culture);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
