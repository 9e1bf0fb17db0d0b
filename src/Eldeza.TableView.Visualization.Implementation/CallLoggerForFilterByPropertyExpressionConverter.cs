 /*
  * Wraps an object that is both a property filter expression converter and a WPF IValueConverter.
  * Each Convert and ConvertBack call is logged and timed, while the wrapped object does the
  * conversion. Both methods format all four binding arguments into one text, log it at Debug
  * level, and forward the call through the IValueConverter view of the object. They then log the
  * result with its elapsed milliseconds. Exceptions are logged at Warning level and rethrown.
  */
 using System.Windows.Data;
 using Eldeza.CommonValueObjects.Editors;
 using Eldeza.Interceptors;
 using Eldeza.TableView;
 using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFilterByPropertyExpressionConverter : IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression>, IPropertyFilterExpressionConverter, IValueConverter
    {
        /// <summary>
        /// All three fields hold the same object passed to the constructor, each typed as a
        /// different interface. The two converter bodies call through __item2.
        /// </summary>
        private readonly IPropertyFilterExpressionConverter __item0;
        private readonly IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression> __item1;
        private readonly IValueConverter __item2;
        private readonly ILogger _logger;

        /// <summary>
        /// The parameter is typed object, so the explicit casts below throw InvalidCastException
        /// during construction if the value lacks any of the three interfaces. The failure happens
        /// here rather than at the first conversion.
        /// </summary>
        internal CallLoggerForFilterByPropertyExpressionConverter(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = (IPropertyFilterExpressionConverter)__value;
            __item1 = (IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression>)__value;
            __item2 = (IValueConverter)__value;
        }

        public object Convert(
            System.Object value,
            System.Type targetType,
            System.Object parameter,
            System.Globalization.CultureInfo culture)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.FilterByPropertyExpressionConverter.Convert";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Each of the four arguments becomes its own labelled segment. A null value or
            // parameter is written as empty text, and culture and targetType appear through their
            // ToString.
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"System.Type targetType = {targetType} ");
            stringBuilder.Append($"object parameter = {parameter} ");
            stringBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The converted object is returned as is. The proxy never substitutes a value of
                // its own, so whatever __item2 returns, null included, reaches the caller.
                var result = __item2.Convert(value, targetType, parameter, culture);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Mirrors Convert over the same __item2 reference, with identical logging, so each
        /// direction appears in the log under its own method name.
        /// </summary>
        public object ConvertBack(
            System.Object value,
            System.Type targetType,
            System.Object parameter,
            System.Globalization.CultureInfo culture)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.FilterByPropertyExpressionConverter.ConvertBack";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"System.Type targetType = {targetType} ");
            stringBuilder.Append($"object parameter = {parameter} ");
            stringBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.ConvertBack(value, targetType, parameter, culture);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
