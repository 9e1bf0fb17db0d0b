 /*
  * Wraps an object that is both a table view columns sorting order converter and a WPF
  * IValueConverter. Its Convert and ConvertBack calls are logged at Debug level with their
  * arguments, timed, and forwarded through the IValueConverter view of the object. Results and
  * elapsed milliseconds are logged on return, and exceptions are logged at Warning level and
  * rethrown unchanged.
  */
 using System.Windows.Data;
 using Eldeza.CommonValueObjects.Editors;
 using Eldeza.Interceptors;
 using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewColumnsSortingOrderConverter : ITableViewColumnsSortingOrderConverter, IValueConverter
    {
        /// <summary>
        /// Both fields hold the same object under different interface types. Convert and
        /// ConvertBack call through __item1.
        /// </summary>
        private readonly ITableViewColumnsSortingOrderConverter __item0;
        private readonly IValueConverter __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The explicit casts throw InvalidCastException at construction if the value implements
        /// only one of the two interfaces. A wrong object is therefore rejected before any
        /// conversion is attempted.
        /// </summary>
        internal CallLoggerForTableViewColumnsSortingOrderConverter(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = (ITableViewColumnsSortingOrderConverter)__value;
            __item1 = (IValueConverter)__value;
        }

        /// <summary>
        /// The four arguments are formatted even when Debug output is off, because the
        /// StringBuilder text is built before the logger is called.
        /// </summary>
        public object Convert(
            System.Object value,
            System.Type targetType,
            System.Object parameter,
            System.Globalization.CultureInfo culture)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.TableViewColumnsSortingOrderConverter.Convert";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"System.Type targetType = {targetType} ");
            stringBuilder.Append($"object parameter = {parameter} ");
            stringBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The stopwatch spans only this forwarded call, so the logged milliseconds exclude
                // argument formatting and the first log entry.
                var result = __item1.Convert(value, targetType, parameter, culture);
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
        /// ConvertBack follows the same path as Convert. Its result, possibly null, is logged under
        /// {ReturnValue} and returned unchanged.
        /// </summary>
        public object ConvertBack(
            System.Object value,
            System.Type targetType,
            System.Object parameter,
            System.Globalization.CultureInfo culture)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.TableViewColumnsSortingOrderConverter.ConvertBack";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"object value = {value} ");
            stringBuilder.Append($"System.Type targetType = {targetType} ");
            stringBuilder.Append($"object parameter = {parameter} ");
            stringBuilder.Append($"System.Globalization.CultureInfo culture = {culture} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.ConvertBack(value, targetType, parameter, culture);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                // A bare throw keeps the original exception and stack trace after the Warning
                // entry is written.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
