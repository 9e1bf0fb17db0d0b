/*
 * Forwards each IValueObjectComparator member to a wrapped comparator and records the call in the
 * log. The comparison and the two getters all log their name and argument text at Debug and time
 * the forwarded call. They then log either the result with elapsed whole milliseconds at Debug or
 * the exception at Warning, rethrowing it unchanged.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ValueObjectsComparison.Comparators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFilePathComparator : IValueObjectComparator
{
    /// <summary>
    /// The wrapped comparator; its results and exceptions reach callers unchanged.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForFilePathComparator(IValueObjectComparator __value, ILogger logger)
    {
        // Both dependencies are passed to the null guards before assignment.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Names the wrapped class's method so entries identify the comparator that did the
        // comparison.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.FilePathComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // Whatever text each operand's ToString gives is written to the Debug log; a null operand
        // appears as empty text.
        btr.Append($"object leftOperand = {leftOperand} ");
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        // Started after the entry log and stopped before the exit log, so only the forwarded call
        // is timed.
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            // Calls shorter than a millisecond report 0, since ElapsedMilliseconds drops the
            // fraction.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            // The exception is handed to the template as a structured value; the bare throw after
            // it preserves the stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.FilePathComparator.get_SupportedType";
            var btr = new StringBuilder();
            // With no arguments, the empty builder logs an empty Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.SupportedType;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
                throw;
            }
        }
    }

    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.FilePathComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The operator list is returned as the same instance the wrapped comparator gave.
                var returnValue = __item0.SupportedOperators;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
                throw;
            }
        }
    }
}
