using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison.Comparators;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

#nullable enable
namespace Eldeza.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// Logs calls to the methods and properties of <see cref = "MeterComparator" />.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForMeterComparator : global::Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator
    {
        /// <summary>
        /// the object of <see cref = "MeterComparator" /> to which the method calls are delegated and for which the calls are logged.
        /// </summary>
        private readonly global::Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator _;
        /// <summary>
        /// The logger to log the method calls
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Initializes a new instance of <see cref = "CallLoggerForMeterComparator" />.
        /// </summary>
        /// <param name="value">the object of <see cref = "MeterComparator" /> to which the method calls are delegated and for which the calls are logged.</param>
        /// <param name="logger">The logger to log the method calls.</param>
        internal CallLoggerForMeterComparator(global::Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator value, ILogger logger)
        {
            // Both null checks run before any field is assigned, so a half-built wrapper is never
            // left behind.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            // The wrapped comparator is typed only as IValueObjectComparator, so any
            // implementation can be passed in here.
            _ = value;
            _logger = logger;
        }
        /// <summary>
        /// Logs the call to the method <see cref = "MeterComparator.IsConditionTrue(Eldeza.ModelsRepository.DataProvider.ComparisonOperator,object,object)" />.
        /// </summary>
        public bool IsConditionTrue(global::Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
        {
            // The logged name is that of the wrapped comparator's method, so log entries read as
            // if the comparator logged them itself.
            var nameOfMethod = @"Eldeza.ValueObjectsComparison.Comparators.MeterComparator.IsConditionTrue";
            var arguments = new StringBuilder();
            // Operands are formatted with their own ToString, so the log shows only what the value
            // objects print. A null operand shows as empty text.
            arguments.Append($@"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            arguments.Append($@"object leftOperand = {leftOperand} ");
            arguments.Append($@"object rightOperand = {rightOperand} ");
            // The arguments are formatted before the call, even when debug logging is off.
            _logger.Debug(@"{MethodName} is called {Arguments}", nameOfMethod, arguments.ToString());
            // The stopwatch starts after the entry log, so its time covers the wrapped call and
            // the exit log.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The stopwatch stops and the result is logged only on success. A throwing call
                // logs a warning with no elapsed time.
                var returnValue = _.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopWatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                // The exception is logged with the @ capture operator, so it is logged as a
                // structured object.
                _logger.Warning(@"{MethodName} throws {@Exception}", nameOfMethod, exception);
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        /// <summary>
        /// Logs the call to the getter of the property <see cref = "MeterComparator.SupportedType" />.
        /// </summary>
        /// <returns>the value of the <see cref = "MeterComparator.SupportedType" />.</returns>
        public System.Type SupportedType
        {
            // The property reads use the same log-and-time path as the method, with an empty
            // argument list.
            get
            {
                var nameOfMethod = @"Eldeza.ValueObjectsComparison.Comparators.MeterComparator.get_SupportedType";
                var arguments = new StringBuilder();
                _logger.Debug(@"{MethodName} is called {Arguments}", nameOfMethod, arguments.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The result is passed back as is, so the wrapper reports the same type as the
                    // wrapped comparator.
                    var returnValue = _.SupportedType;
                    stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", nameOfMethod, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Logs the call to the getter of the property <see cref = "MeterComparator.SupportedOperators" />.
        /// </summary>
        /// <returns>the value of the <see cref = "MeterComparator.SupportedOperators" />.</returns>
        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators
        {
            // Each read of this property writes two debug entries, so frequent reads add log
            // volume.
            get
            {
                var nameOfMethod = @"Eldeza.ValueObjectsComparison.Comparators.MeterComparator.get_SupportedOperators";
                var arguments = new StringBuilder();
                _logger.Debug(@"{MethodName} is called {Arguments}", nameOfMethod, arguments.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The list is returned without copying, so callers get the wrapped
                    // comparator's own list object.
                    var returnValue = _.SupportedOperators;
                    stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", nameOfMethod, exception);
                    throw;
                }
            }
        }

    }//CallLoggerForMeterComparator
}//Eldeza.ValueObjectsComparison.Comparators
