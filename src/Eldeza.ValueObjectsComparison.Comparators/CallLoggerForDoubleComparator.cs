/*
 * Traces calls made to a wrapped IValueObjectComparator and returns exactly what it returns. Every
 * member logs its name and arguments at Debug and times the forwarded call with a Stopwatch. It
 * then logs the outcome: the value plus elapsed milliseconds at Debug, or the exception at Warning
 * before rethrowing.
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
internal sealed class CallLoggerForDoubleComparator : IValueObjectComparator
{
    /// <summary>
    /// The forwarding target for all three members; readonly, so it cannot change after
    /// construction.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForDoubleComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Holds the wrapped class's method name rather than this wrapper's, so entries point at
        // the comparator that ran.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DoubleComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        btr.Append($"object leftOperand = {leftOperand} ");
        // A double operand is formatted using the current culture, so 1.5 may log as 1,5 on some
        // systems.
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        // Starting the stopwatch after the entry log keeps logging time out of the measured
        // duration.
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            // ElapsedMilliseconds truncates, so a comparison taking 0.4 ms logs 0 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            // The Stopwatch is left running on this path and no duration is written; the bare
            // throw below passes the same exception, stack trace intact, to the caller.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DoubleComparator.get_SupportedType";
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
            // Getters log with an empty Arguments value because nothing is appended to the
            // builder.
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.DoubleComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The list comes back from the wrapped comparator and is returned as the same
                // instance after logging.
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
