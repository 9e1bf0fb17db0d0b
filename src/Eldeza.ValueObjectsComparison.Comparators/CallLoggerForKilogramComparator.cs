/*
 * Passes every IValueObjectComparator member through to a wrapped comparator while recording each
 * call in the log. Entry is logged at debug level with the arguments, the inner member runs inside
 * a Stopwatch, and the result is logged with its duration in whole milliseconds; on an exception a
 * warning is logged and the exception is rethrown. Two readonly fields assigned in the constructor
 * form all the state. The logged names always point at KilogramComparator.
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
/// DebuggerStepThrough stops the debugger from halting inside these pass-through members during
/// stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
sealed class CallLoggerForKilogramComparator : IValueObjectComparator
{
    /// <summary>
    /// Every member reads this field; it is never replaced after construction.
    /// </summary>
    private readonly IValueObjectComparator _inner;
    private readonly ILogger _logger;

    internal CallLoggerForKilogramComparator(IValueObjectComparator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = __value;
    }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        string methodName = "Eldeza.ValueObjectsComparison.Comparators.KilogramComparator.IsConditionTrue";
        StringBuilder arguments = new StringBuilder();
        // The full argument text is built before the logger is called, so this work happens even
        // if debug logging is disabled.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
        arguments.Append($"object leftOperand = {leftOperand} ");
        arguments.Append($"object rightOperand = {rightOperand} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Placed after the entry log so only the forwarded comparison is measured.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _inner.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // Failure path: no duration is logged, and the exception travels to the caller with
            // its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type SupportedType
    {
        get
        {
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.KilogramComparator.get_SupportedType";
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
            // The get_ prefix mirrors the CLR name of the property's getter method.
            string methodName = "Eldeza.ValueObjectsComparison.Comparators.KilogramComparator.get_SupportedOperators";
            StringBuilder arguments = new StringBuilder();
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
