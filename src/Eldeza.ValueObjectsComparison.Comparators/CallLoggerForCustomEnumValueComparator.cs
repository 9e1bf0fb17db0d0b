/*
 * Adds call tracing around an IValueObjectComparator. IsConditionTrue, SupportedType and
 * SupportedOperators each build an argument string and log it at Debug. Each then forwards to the
 * wrapped instance while a Stopwatch runs and logs the return value with elapsed milliseconds; a
 * failure is logged at Warning and rethrown. The wrapper keeps no state beyond the two readonly
 * fields set in its constructor.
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
internal sealed class CallLoggerForCustomEnumValueComparator : IValueObjectComparator
{
    /// <summary>
    /// The comparator whose members are forwarded to; results and exceptions come from it.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForCustomEnumValueComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Refers to the wrapped class's method so the trace matches the comparator that did the
        // work.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumValueComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        btr.Append($"object leftOperand = {leftOperand} ");
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        // Measures only the forwarded call: it starts after the entry log and stops before the
        // exit log.
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            // Elapsed time is whole milliseconds rounded down, so a 2.6 ms comparison logs as 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            // Only the exception is logged here, with no elapsed time; the bare throw that follows
            // keeps its original stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumValueComparator.get_SupportedType";
            var btr = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.SupportedType;
                sw.Stop();
                // The Type is passed through the message template, so how it is rendered is up to
                // the logger.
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
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumValueComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Nothing is appended for getters, so the empty builder fills the Arguments slot
                // with an empty string.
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
