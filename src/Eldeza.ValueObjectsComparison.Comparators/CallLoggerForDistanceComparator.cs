/*
 * Puts logging around a wrapped IValueObjectComparator while passing every call and result
 * straight through. The comparison method and both getters follow the same order. They write a
 * Debug entry with argument text, make a timed call to the wrapped member, and write a Debug exit
 * with the result and elapsed milliseconds. If the call throws, they write a Warning with the
 * exception and rethrow it.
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
internal sealed class CallLoggerForDistanceComparator : IValueObjectComparator
{
    /// <summary>
    /// Holds the comparator that does the actual work; assigned only in the constructor.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForDistanceComparator(IValueObjectComparator __value, ILogger logger)
    {
        // Null checks for both dependencies happen before any field is written.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Names the wrapped comparator's method, which is what appears in every entry this method
        // writes.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DistanceComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        btr.Append($"object leftOperand = {leftOperand} ");
        // Operands are typed object, so each appears through its ToString, and a null operand
        // appears as empty text.
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            // This exit entry is written only when the wrapped call returns; the elapsed time
            // counts the forwarded call alone.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            // Rethrowing with a bare throw preserves the original exception and its stack trace
            // after it has been logged.
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DistanceComparator.get_SupportedType";
            var btr = new StringBuilder();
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
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DistanceComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            // The builder stays empty because a getter takes no arguments, so Arguments logs as an
            // empty string.
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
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
