/*
 * Logs and times every call made to a wrapped IValueObjectComparator, forwarding results and
 * exceptions unchanged. Each member logs its entry at debug level, measures the inner call with a
 * Stopwatch, and logs the return value with elapsed milliseconds, or logs a warning and rethrows
 * on failure. The readonly comparator and logger fields, set in the constructor, are the only
 * state and are shared by all three members. The method labels in the logs name LengthComparator.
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
    
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
sealed class CallLoggerForLengthComparator : IValueObjectComparator
{
    /// <summary>
    /// Target of all forwarded calls; set once, never null after construction.
    /// </summary>
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    /// <summary>
    /// Both null guards run before either assignment, so a failed construction stores nothing.
    /// </summary>
    internal CallLoggerForLengthComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.LengthComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        // A null operand is written as empty text, so the line then shows "object leftOperand = "
        // with nothing after it.
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _inner.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            // Stopped before the exit log, so the logged time covers only the inner call; 1.4 ms
            // appears as 1.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The @ in the template asks the logger to capture the exception as a structured
            // object instead of plain text.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.LengthComparator.get_SupportedType";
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
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.LengthComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
            // No parameters exist here, so Arguments is logged as an empty string under the shared
            // template.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ConstantList<ComparisonOperator> result = _inner.SupportedOperators;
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
}
