using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Wraps an IValueObjectComparator so every call to it is traced in the log while the wrapped
/// instance does the actual work. Each member logs its name and argument text at Debug, then runs
/// the wrapped member under a Stopwatch. It then logs either the returned value with the elapsed
/// milliseconds at Debug or the exception at Warning, rethrowing it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCustomEnumCollectionComparator : IValueObjectComparator
{
    /// <summary>
    /// Set once by the constructor and never replaced, so one wrapper always forwards to the same
    /// comparator.
    /// </summary>
    private readonly IValueObjectComparator __item0;

    private readonly ILogger _logger;

    internal CallLoggerForCustomEnumCollectionComparator(IValueObjectComparator __value, ILogger logger)
    {
        // The null guards run before any assignment and cover both the wrapped comparator and the
        // logger.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object? rightOperand)
    {
        // Fixed text naming the wrapped class, so log lines identify the comparator whose logic
        // actually ran.
        var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.IsConditionTrue";
        var btr = new StringBuilder();
        btr.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        btr.Append($"object leftOperand = {leftOperand} ");
        // Each operand is rendered through its ToString, so a collection operand shows whatever
        // its own ToString returns, which need not list its items.
        btr.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            // The exception goes into the template under the @ placeholder as a structured value;
            // throw without an operand then rethrows it unchanged, and the stopwatch is simply
            // abandoned.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.get_SupportedType";
            var btr = new StringBuilder();
            // No arguments exist for a getter, so the empty builder logs an empty Arguments value.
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
            var _methodName = "Eldeza.ValueObjectsComparison.Comparators.CustomEnumCollectionComparator.get_SupportedOperators";
            var btr = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, btr.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The list is returned exactly as the wrapped comparator produced it, after being
                // written to the log.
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
