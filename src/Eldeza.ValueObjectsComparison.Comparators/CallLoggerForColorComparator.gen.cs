/*
 * Wraps a comparator so that each use of it is logged, and hands every member call to the wrapped
 * instance unchanged. The call, with its arguments where there are any, is written at Debug level.
 * The result and whole elapsed milliseconds follow at Debug level on success. On failure a Warning
 * carries the exception, and the exception is then rethrown. The wrapped comparator and the logger
 * are held read-only from construction on.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using static Prisarix.Common.Guard.Guard;

namespace Eldeza.ValueObjectsComparison.Comparators {
    #pragma warning disable
    /// <summary>
    /// Marked step-through for the debugger, so stepping into a call lands in the wrapped
    /// comparator instead of in this class.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForColorComparator : Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator {
        
        private readonly Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator __item0;
        
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForColorComparator(Eldeza.ValueObjectsComparison.Comparators.IValueObjectComparator @__value, Prisarix.Common.Logging.ILogger logger) {
            // Both arguments are guarded before either assignment.
            ThrowIf.Argument.IsNull(@__value, "__value");
            ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = @__value;
        }
        public bool IsConditionTrue(Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator, object leftOperand, object rightOperand) {
            // The name written to the log is this fixed ColorComparator text, whatever type the
            // wrapped instance really has.
            const string methodName = "Eldeza.ValueObjectsComparison.Comparators.ColorComparator.IsConditionTrue";
            var arguments = new StringBuilder();
            // The values are formatted through interpolation, each followed by a space. A null
            // operand prints as empty text.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            arguments.Append($"object leftOperand = {leftOperand} ");
            arguments.Append($"object rightOperand = {rightOperand} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Started after the entry log so that only the delegated call is measured.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var _ = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
                stopwatch.Stop();
                // Stopped before this write. The value is truncated to whole milliseconds, so
                // calls under 1 ms log 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _, stopwatch.ElapsedMilliseconds);
                return _;
            }
            catch (System.Exception exception)
            {
                // The failure path logs the exception only, with no elapsed time. The bare throw
                // keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        public System.Type SupportedType {
            get {
                const string methodName = "Eldeza.ValueObjectsComparison.Comparators.ColorComparator.get_SupportedType";
                var arguments = new StringBuilder();
                // A getter has nothing to record, so the empty builder logs an empty Arguments
                // value.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var _ = __item0.SupportedType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _, stopwatch.ElapsedMilliseconds);
                    return _;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
        public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ComparisonOperator> SupportedOperators {
            get {
                const string methodName = "Eldeza.ValueObjectsComparison.Comparators.ColorComparator.get_SupportedOperators";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var _ = __item0.SupportedOperators;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _, stopwatch.ElapsedMilliseconds);
                    return _;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore
