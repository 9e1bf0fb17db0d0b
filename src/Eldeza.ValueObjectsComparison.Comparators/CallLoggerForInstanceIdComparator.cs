/*
 * Wraps an IValueObjectComparator so each use of it is logged and timed, without changing results.
 * IsConditionTrue and both property getters follow one pattern: debug entry log, Stopwatch around
 * the forwarded call, debug exit log with the value and elapsed milliseconds, or a warning and
 * rethrow when the inner member throws. Only the two readonly fields from the constructor are
 * shared between members. Each log line names InstanceIdComparator through a fixed string, not
 * through the wrapped instance.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsComparison.Comparators;
    
/// <summary>
/// With DebuggerStepThrough the debugger passes over this class's members when stepping, so only
/// the wrapped comparator's code is stepped through.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
sealed class CallLoggerForInstanceIdComparator : IValueObjectComparator
{
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Guard calls precede assignment, so both fields end up non-null once the constructor returns.
    /// </summary>
    internal CallLoggerForInstanceIdComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // Each fragment ends with a space, so the three pieces join into one line; null operands
        // render as empty text.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner call is the only step inside the timed region; exceptions from it reach
            // the catch below.
            bool result = _inner.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // Logged at warning rather than debug, so failures still appear when debug output is
            // filtered out.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdComparator.get_SupportedType";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Type result = _inner.SupportedType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public ConstantList<ComparisonOperator> SupportedOperators
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.InstanceIdComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ConstantList<ComparisonOperator> result = _inner.SupportedOperators;
                stopwatch.Stop();
                // Each read of SupportedOperators writes two debug lines, so repeated reads
                // multiply log volume.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
