/*
 * Logs each call that passes through to a wrapped IValueObjectComparator without changing its
 * outcome. The comparison method and both property getters share one path. Each logs the member
 * name and arguments at Debug, times the forwarded call, and logs the result with whole elapsed
 * milliseconds at Debug. If the wrapped member throws, it logs the exception at Warning and
 * rethrows it.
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
internal sealed class CallLoggerForCurrentComparator : IValueObjectComparator
{
    /// <summary>
    /// The wrapped comparator; every member forwards here and hands back its result unchanged.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForCurrentComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Names the wrapped type's member, not this class, so log entries read as calls to the
        // comparator itself; the fixed text will not follow a rename.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CurrentComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // Interpolating a null operand yields empty text, so a null logs as nothing after the
        // equals sign.
        btr.Append($"object leftOperand = {leftOperand} ");
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        // Started only after the entry log, so logging time stays out of the reported duration.
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            // ElapsedMilliseconds drops the fraction: a call of 0.8 ms is reported as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the wrapped comparator's failure; no duration is logged on this path.
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CurrentComparator.get_SupportedType";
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
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CurrentComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            // The builder stays empty for getters, so Arguments logs as an empty string under the
            // same template as IsConditionTrue.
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
